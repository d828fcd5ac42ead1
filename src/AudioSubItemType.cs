/// <summary>
/// Two-member enum separating Clip from Item, with implicit values zero and one.
/// </summary>
public enum AudioSubItemType {
	Clip,
	Item
}
