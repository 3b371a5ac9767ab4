/// <summary>
/// Static wrapper that plays a clip through NGUITools.PlaySound.
/// </summary>
public class SoundPlay
{
    public SoundPlay() { }
    public static void Play(UnityEngine.AudioClip _clip)
    {
        NGUITools.PlaySound(_clip);
    }
}
