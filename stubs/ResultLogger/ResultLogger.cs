// Stand-in for the social plug-in's ResultLogger: logObject writes the result it is given as one log line.
using UnityEngine;

public static class ResultLogger
{
	public static void logObject(object result)
	{
		Debug.Log(result);
	}
}
