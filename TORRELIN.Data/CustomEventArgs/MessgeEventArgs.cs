/*
 * Event data that pairs a Message with an IsSentFromPhone flag. The parameterless constructor
 * leaves Message null and the flag false until the raiser sets them.
 */
using System;
using TORRELIN.Data.Models;
namespace TORRELIN.Data.CustomEventArgs
{
    public class MessgeEventArgs : EventArgs
    {
        public Message Message { get; set; }

        public bool IsSentFromPhone { get; set; }

        public MessgeEventArgs() : base()
        {
        }

    }
}
