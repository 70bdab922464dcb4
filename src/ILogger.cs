/// <summary>
/// Logging contract with error, warning and plain levels, each taking one string.
/// </summary>
public interface ILogger {
	void LogError(string message);
	void LogWarning(string message);
	void Log(string message);
}
