// Stand-in for the host program's robot API settings (the host is not rebuilt): whether the host
// allows a login as a local client. The host sets it; it is off unless set.
namespace RobotStudio.Services.RobApi
{
    public static class RobApiSettings
    {
        public static bool AllowLocalLogin { get; set; }
    }
}
