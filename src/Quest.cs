/// <summary>
/// The quest namespace that UIPause, UISetting and BoatInventory name with "using Quest;".
/// </summary>
namespace Quest {
	public class QuestNamespace {
	}
}
