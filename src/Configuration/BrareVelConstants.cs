/*
 * Result codes that the notification handlers compare against a command's one-byte result.
 */
namespace BrareVel.Configuration
{
    class BrareVelConstants
    {
        public const int STATUS_OK = 0;
        public const int STATUS_RW_ERROR = 1;
        public const int STATUS_CONN_ERROR = 2;  
    }
}
