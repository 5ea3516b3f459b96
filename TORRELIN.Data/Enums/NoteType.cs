namespace TORRELIN.Data.Enums
{
    /// <summary>
    /// Four note kinds with TextNote as 0. AddNoteType uses the same names in another order, so
    /// convert between the two by name rather than by number.
    /// </summary>
    public enum NoteType
    {
        TextNote,
        FileNote,
        CameraNote,
        VoiceNote,
    }
}
