/*
 * Keeps a camera at a fixed offset from the player: same x, 0.3 higher and 0.6 lower along z. The
 * position is set once in Start and again in every LateUpdate, so the camera follows where the
 * player moved during Update.
 */
using UnityEngine;

public class MyCameraFollow : MonoBehaviour
{

    public Transform _playercontroller;
    public Transform _camera;
    float _offset_y = .3f;
    float _offset_z = -.6f;


    private Vector3 offset;
    private Vector3 _position;

    void OnEnable()
    {

    }

    // Use this for initialization
    void Start()
    {
        _position = new Vector3(_playercontroller.position.x, _playercontroller.position.y + _offset_y, _playercontroller.position.z + _offset_z);
        _camera.position = _position;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (_playercontroller == null) { Debug.Log("_playercontroller == null"); return; }

        _position = new Vector3(_playercontroller.position.x, _playercontroller.position.y + _offset_y, _playercontroller.position.z + _offset_z);
        _camera.position = _position;
    }

}
