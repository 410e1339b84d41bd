using TorveNor.ServiceLayer.Utilities;

namespace Decisions.CLI.Host.Utilities
{
    /// <summary>
    /// The user context of the CLI process, the one every service call is made with.
    /// </summary>
    internal static class UserContextHolder
    {
        private static AbstractUserContext current;

        public static AbstractUserContext GetCurrent()
        {
            return current;
        }

        public static void SetCurrent(AbstractUserContext userContext)
        {
            current = userContext;
        }
    }
}
