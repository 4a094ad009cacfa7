// Stand-in for the social sign-in SDK (Soomla.Profile), written from the game's calls: there is no
// sign-in service here, so Login answers with the profile the host gave it, or fails without one,
// and the contacts and invitations are the host's list.
using System;
using System.Collections.Generic;

namespace Soomla.Profile
{
	public enum Provider { FACEBOOK }

	public class UserProfile
	{
		public string ProfileId, Username, FirstName, LastName, AvatarLink;
	}

	public class SocialPageData<T>
	{
		public List<T> PageData = new List<T>();
	}

	public static class ProfileEvents
	{
		public static event Action<Provider, bool, string> OnLoginStarted;
		public static event Action<Provider, string, bool, string> OnLoginFailed;
		public static event Action<UserProfile, bool, string> OnLoginFinished;
		public static event Action<Provider, string, List<string>, string> OnInviteFinished;
		public static event Action<Provider, SocialPageData<UserProfile>, string> OnGetContactsFinished;

		internal static void LoginStarted(Provider p, string payload) => OnLoginStarted?.Invoke(p, false, payload);
		internal static void LoginFailed(Provider p, string message, string payload) => OnLoginFailed?.Invoke(p, message, false, payload);
		internal static void LoginFinished(UserProfile profile, string payload) => OnLoginFinished?.Invoke(profile, false, payload);
		internal static void InviteFinished(Provider p, List<string> invited, string payload) => OnInviteFinished?.Invoke(p, "request", invited, payload);
		internal static void GetContactsFinished(Provider p, SocialPageData<UserProfile> data, string payload) => OnGetContactsFinished?.Invoke(p, data, payload);
	}

	public static class SoomlaProfile
	{
		/// <summary>Host API of the stand-in: the account a sign-in answers with, and its contacts.</summary>
		public static UserProfile HostProfile;
		public static List<UserProfile> HostContacts = new List<UserProfile>();
		static UserProfile _loggedIn;

		/// <summary>
		/// Initialize does nothing in this stub, unlike SoomlaProfile, which sets up its social
		/// providers. IsLoggedIn and GetStoredUserProfile ignore the provider and look only at the
		/// last successful Login.
		/// </summary>
		public static void Initialize() { }
		public static bool IsLoggedIn(Provider provider) => _loggedIn != null;
		public static UserProfile GetStoredUserProfile(Provider provider) => _loggedIn;

		public static void Login(Provider provider, string payload, object reward)
		{
			ProfileEvents.LoginStarted(provider, payload);
			if (HostProfile == null)
			{
				ProfileEvents.LoginFailed(provider, "no account to sign in with", payload);
				return;
			}
			_loggedIn = HostProfile;
			ProfileEvents.LoginFinished(_loggedIn, payload);
		}

		public static void GetContacts(Provider provider, bool fromStart, string payload)
		{
			SocialPageData<UserProfile> page = new SocialPageData<UserProfile>();
			page.PageData.AddRange(HostContacts);
			ProfileEvents.GetContactsFinished(provider, page, payload);
		}

		public static void Invite(Provider provider, string inviteMessage, string dialogTitle, string payload, object reward)
		{
			List<string> invited = new List<string>();
			foreach (UserProfile contact in HostContacts) invited.Add(contact.ProfileId);
			ProfileEvents.InviteFinished(provider, invited, payload);
		}
	}
}
