/*
 * Packages one job's stream-connection status on a given channel for event handlers; the internal
 * constructor sets every value once, and two flags are computed from the attempt count and state.
 */
using System;

namespace Windows4FendaToFileRepair.Helper;

public sealed class CloudEnhanceSseConnectionEventArgs : EventArgs
{
	public string JobId { get; private set; }

	public CloudEnhanceSseChannel Channel { get; private set; }

	public CloudEnhanceSseConnectionState State { get; private set; }

	public int ReconnectAttempt { get; private set; }

	public TimeSpan? ReconnectDelay { get; private set; }

	public Exception Error { get; private set; }

	/// <summary>
	/// Attempt 0 reads as the first connection; any count above zero is a reconnect.
	/// </summary>
	public bool IsReconnect => ReconnectAttempt > 0;

	public bool WillReconnect => State == CloudEnhanceSseConnectionState.Reconnecting;

	internal CloudEnhanceSseConnectionEventArgs(string jobId, CloudEnhanceSseChannel channel, CloudEnhanceSseConnectionState state, int reconnectAttempt, TimeSpan? reconnectDelay, Exception error)
	{
		JobId = jobId;
		Channel = channel;
		State = state;
		ReconnectAttempt = reconnectAttempt;
		ReconnectDelay = reconnectDelay;
		Error = error;
	}
}
