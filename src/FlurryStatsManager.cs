public class FlurryStatsManager
{
	public FlurryStatsManager()
	{
		
	}
	private static FlurryStatsManager s_instance = null;
	public static FlurryStatsManager Instance {
		get
		{
			if( s_instance == null )
				s_instance = new FlurryStatsManager();
			return s_instance;
		}
	}

	public void Init()
	{
		#if UNITY_ANDROID && !UNITY_EDITOR
		FlurryAndroid.onStartSession( "YOUR_FLURRY_API_KEY"  , false , false );
		#endif
	}

	public void Finish()
	{
		#if UNITY_ANDROID && !UNITY_EDITOR
		FlurryAndroid.onEndSession();
		#endif
	}

	public void LogEvent( string name , string paramname = null , string param = null )
	{
		if( param == null )
		{
			FlurryAndroid.logEvent( name );
		}else
		{
			System.Collections.Generic.Dictionary<string,string> param_dict = new System.Collections.Generic.Dictionary<string, string>();
			param_dict.Add( paramname , param);
			FlurryAndroid.logEvent( name , param_dict );
		}
	
	}
	
}
