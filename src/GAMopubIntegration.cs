/*
 * ListenForImpressions has an empty body and never invokes its callback.
 */
using System;

public class GAMopubIntegration
{
	public static void ListenForImpressions(Action<string> callback)
	{
	}
}
