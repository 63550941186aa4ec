/*
 * Declares the localization auto-translation flags, spreadsheet update modes and term types.
 */
namespace I2.Loc
{
    /// <summary>
    /// Stored as a byte; AutoTranslated_All is 255, with every bit set, so it includes both the
    /// Normal (1) and Touch (2) bits.
    /// </summary>
    public enum TranslationFlag : byte
    {
        AutoTranslated_Normal = 1,
        AutoTranslated_Touch = 2,
        AutoTranslated_All = 255
    }

    public enum eSpreadsheetUpdateMode
    {
        None,
        Replace,
        Merge,
        AddNewTerms
    }

    public enum eTermType
    {
        Text,
        Font,
        Texture,
        AudioClip,
        GameObject,
        Sprite,
        Material,
        Object
    }
}
