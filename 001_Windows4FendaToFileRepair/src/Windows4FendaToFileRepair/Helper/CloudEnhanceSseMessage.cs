/*
 * Holds one received server-sent event for a job and channel: its event name, data, id and
 * optional retry interval, all set once through the internal constructor and read-only afterwards.
 */
using System;

namespace Windows4FendaToFileRepair.Helper;

public sealed class CloudEnhanceSseMessage : EventArgs
{
	public string JobId { get; private set; }

	public CloudEnhanceSseChannel Channel { get; private set; }

	public string EventName { get; private set; }

	public string Data { get; private set; }

	public string Id { get; private set; }

	public int? RetryMilliseconds { get; private set; }

	internal CloudEnhanceSseMessage(string jobId, CloudEnhanceSseChannel channel, string eventName, string data, string id, int? retryMilliseconds)
	{
		JobId = jobId;
		Channel = channel;
		EventName = eventName;
		Data = data;
		Id = id;
		RetryMilliseconds = retryMilliseconds;
	}
}
