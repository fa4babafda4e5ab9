/// <summary>
/// A level's tutorial intro. GameControl calls StartIntro when the level begins and again after a
/// restart.
/// </summary>
public interface ILevelIntro
{
    void StartIntro();
}
