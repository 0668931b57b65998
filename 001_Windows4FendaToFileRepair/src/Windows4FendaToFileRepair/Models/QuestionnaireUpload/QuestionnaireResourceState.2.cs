namespace Windows4FendaToFileRepair.Models.QuestionnaireUpload;

public enum QuestionnaireResourceState
{
	Pending,
	Preparing,
	WaitingForUpload,
	Uploading,
	Completed,
	Failed,
	Cancelled
}
