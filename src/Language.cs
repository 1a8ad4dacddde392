/// <summary>
/// Values of SettingMgr.LANGUAGE; 0 is Korean.
/// </summary>
public static class Language
{
    public const int English = 1;
    public const int 日本語 = 2;
}
