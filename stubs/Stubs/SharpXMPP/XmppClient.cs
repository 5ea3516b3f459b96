// Stand-in for SharpXMPP's XmppClient, which is not served here. IChatService only names the type.
namespace SharpXMPP
{
    public class XmppClient
    {
    }
}
