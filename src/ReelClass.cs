/// <summary>
/// State of the reel during a battle: speed 0 stopped, 1 normal, 3 fast; dir 1 while the line slips.
/// </summary>
public class ReelClass {
	public static int speed;
	public static int dir;
}
