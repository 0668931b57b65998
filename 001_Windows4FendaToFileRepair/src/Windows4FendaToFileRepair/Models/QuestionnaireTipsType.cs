/*
 * Byte enum of two tip kinds, where None is zero and Questionnaire is one.
 */
namespace Windows4FendaToFileRepair.Models;

public enum QuestionnaireTipsType : byte
{
	None,
	Questionnaire
}
