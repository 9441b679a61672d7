// Stand-in for Prime31's Google Play Game Services plugin: signed out until the host or a test calls HostSignIn;
// authenticate asks for nothing here, signOut signs out.
public class PlayGameServices
{
	static bool signedIn;

	public static void HostSignIn()
	{
		signedIn = true;
	}

	public static void authenticate()
	{
	}

	public static bool isSignedIn()
	{
		return signedIn;
	}

	public static void signOut()
	{
		signedIn = false;
	}
}
