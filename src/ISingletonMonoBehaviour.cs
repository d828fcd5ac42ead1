/// <summary>
/// Internal contract that exposes a read-only boolean, isSingletonObject, and nothing else.
/// </summary>
internal interface ISingletonMonoBehaviour {
	bool isSingletonObject { get;}
	
}
