// Stand-in for Google Play Games: a plain stand-in, as there is no sign-in service here.
// Social (in the UnityEngine stand-in) answers every sign-in with false.
namespace GooglePlayGames {
	public class PlayGamesPlatform {
		public static PlayGamesPlatform Activate() {
			return new PlayGamesPlatform();
		}
	}
}
