/// <summary>
/// The game's constants: the name of its Android agent class, which answers the privacy notice
/// calls, and the game's own package.
/// </summary>
public class Const
{
    public static readonly Const Instance = new Const();

    public string JAVA_CLASS = "com.game.agent.JniAgent";

    public string PACKAGE_NAME
    {
        get { return UnityEngine.Application.identifier; }
    }
}
