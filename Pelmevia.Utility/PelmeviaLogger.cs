using System.Diagnostics;

namespace Pelmevia.Utility
{
	public enum WtLogLevel
	{
		DEBUG,
		INFO,
		WARN,
		ERROR,
		FATAL
	}

	public class PelmeviaLogger
	{
		// Written to the trace listeners (a debugger, DebugView, or a listener the application adds).
		public static void Log(WtLogLevel level, string sMessage)
		{
			Trace.WriteLine(sMessage, level.ToString());
		}
	}
}
