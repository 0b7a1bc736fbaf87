// Stand-in for the cloud storage service: there is no cloud server here, so a saved project stays
// only in its local file.
namespace Csrs.Common.Services
{
    public static class CloudService
    {
        /// <summary>
        /// Sends the saved project to the cloud storage; without a server nothing is sent.
        /// </summary>
        public static void Save(string projectName)
        {
        }
    }
}
