/// <summary>
/// One sleigh in the player's list; the tag names double as the store's item ids.
/// </summary>
public class Ingame_santa_obj
{
    public enum SantaTags
    {
        Sleigh_santa_reigndeerx3_1,
        Sleigh_santa_reigndeerx3_2,
        Sleigh_santa_reigndeerx3_3,
        Sleigh_santa_reigndeerx3_4
    }

    public SantaTags name;
    public bool active;
    public bool isBought;
}
