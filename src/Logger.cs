/// <summary>
/// Process-wide logger slot, initialized to UnityLogger, which forwards to Unity's Debug console;
/// ConsoleLogger can be assigned instead.
/// </summary>
public static class Logger
{
	static Logger ()
	{
		Current = new UnityLogger ();	
	}

	public static ILogger Current { get; set; }
}

public class UnityLogger : ILogger
{
	public void LogError (string message){
		UnityEngine.Debug.LogError (message);
	}

	public void LogWarning (string message){
		UnityEngine.Debug.LogWarning (message);
	}

	public void Log (string message){
		UnityEngine.Debug.Log (message);
	}
}

/// <summary>
/// Writes every level to standard output with no level marker, so errors and warnings look like
/// plain messages.
/// </summary>
public class ConsoleLogger : ILogger
{
	public void LogError (string message){
		LogToConsole (message);
	}

	private static void LogToConsole (string message) {
		System.Console.WriteLine (message);
	}

	public void LogWarning (string message){
		LogToConsole (message);
	}

	public void Log (string message){
		LogToConsole (message);
	}
}
