/*
 * A media file row keyed by a Guid Id, with its visit id, file name and an uploaded flag.
 */
using System;

namespace TORRELIN.Data.Models
{
    public class MediaModel
    {
        public Guid Id { get; set; }
        public string VisitId { get; set; }
        public string FileName { get; set; }
        public bool IsUploaded { get; set; }
    }
}
