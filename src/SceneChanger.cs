/// <summary>
/// The map chosen for the garage scene.
/// </summary>
public static class SceneChanger
{
    public static int index;
}
