/*
 * Exposes one readable and writable object slot for passing messages.
 */
namespace ThreadMessaging
{
    public interface IMailBox
    {
        object Content
        {
            get;
            set;
        }
    }
}
