// Stand-in for the Oculus messenger (plug-in not available here): its listeners table and Cleanup, which the scripts call.
using System;
using System.Collections.Generic;

public static class OVRMessenger
{
	public static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

	public static void Cleanup()
	{
		eventTable.Clear();
	}
}
