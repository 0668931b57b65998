/*
 * Maps the JSON reply that starts a questionnaire upload onto typed properties by snake_case key,
 * giving the survey and batch identifiers, upload limits, the host, method, key prefix and form
 * fields for the upload, and expiry times.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Windows4FendaToFileRepair.Models.QuestionnaireUpload;

public class QuestionnaireInitializationData
{
	[JsonProperty("survey_id")]
	public string SurveyIdentifier { get; set; }

	[JsonProperty("status")]
	public string Status { get; set; }

	/// <summary>
	/// Nullable, so an absent or null draft_expires_at stays null instead of a default date.
	/// </summary>
	[JsonProperty("draft_expires_at")]
	public DateTimeOffset? DraftExpirationTime { get; set; }

	[JsonProperty("limits")]
	public QuestionnaireUploadLimits Limits { get; set; }

	[JsonProperty("upload_host")]
	public string UploadAddress { get; set; }

	[JsonProperty("method")]
	public string UploadMethod { get; set; }

	[JsonProperty("prefix")]
	public string ObjectKeyPrefix { get; set; }

	[JsonProperty("form_fields")]
	public Dictionary<string, string> FormFields { get; set; }

	[JsonProperty("expires_at")]
	public DateTimeOffset? UploadAuthorizationExpirationTime { get; set; }

	[JsonProperty("batch_id")]
	public string BatchIdentifier { get; set; }

	[JsonProperty("language")]
	public string Language { get; set; }

	[JsonProperty("success")]
	public bool Success { get; set; }
}
