// Each popup is a PopUpManager child named after its reason.
public enum PopUpReasonEnum
{
    checkCompanions,
    objectiveCompleted
}
