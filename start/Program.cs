// The start: registers the two scenes' builders, opens the first one and runs the frame loop on the
// commands typed on standard input.
public static class Program
{
	public static void Register()
	{
		StandIn.Player.Register("_1_Init", Scene_1_Init.Build);
		StandIn.Player.Register("_2_Main", Scene_2_Main.Build);
	}

	static void Main()
	{
		Register();
		StandIn.Player.LoadScene("_1_Init");
		StandIn.Player.Run(System.Console.In);
	}
}
