using System;

/// <summary>The host: registers the scenes (built in code) and runs the console player on standard input.</summary>
public static class Program
{
    public static void Main(string[] _args)
    {
        Player.Game.AddLayer("NavMesh", 8);
        Player.Game.Register("MainMenu", MainMenuScene.Build);
        Player.Game.Register("City", CityScene.Build);
        Player.Game.Register("UIExtensions", UIExtensionsScene.Build);
        Player.Game.Run(Console.In, Console.Out, _args.Length > 0 ? _args[0] : "MainMenu");
    }
}
