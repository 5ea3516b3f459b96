/*
 * Four note kinds numbered 0 to 3 in declaration order. NoteType has the same names in a different
 * order, so casting between them by number changes the kind: CameraNote is 0 here but 2 in
 * NoteType.
 */
namespace TORRELIN.Data.Enums
{
    public enum AddNoteType
    {
        CameraNote,
        VoiceNote,
        FileNote,
        TextNote
    }
}
