/*
 * Gives each WebSecurity test its own temp data folder, set as the static PlatformStore.DataFolder
 * and seeded with account a1, its password and Facebook credential, two groups and a Facebook
 * user. xUnit creates a new test class instance per test, so every test starts from this seed, and
 * Dispose clears HttpContext.Current and deletes the folder. Parallel runs are disabled because
 * both are static.
 */
using System;
using System.IO;
using TorveNor.ServiceLayer.Services.Accounts;
using TorveNor.ServiceLayer.Services.Facebook;
using TorveNor.ServiceLayer.Services.Groups;
using TorveNor.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WebSecurity.Tests
{
    /// <summary>A fresh data folder holding one account in one group, with a password and a Facebook user.</summary>
    public abstract class StoreFixture : IDisposable
    {
        /// <summary>
        /// The Guid suffix keeps the folder of every test apart from earlier ones.
        /// </summary>
        protected readonly string folder = Path.Combine(Path.GetTempPath(), "websecurity-" + Guid.NewGuid().ToString("N"));

        protected StoreFixture()
        {
            PlatformStore.DataFolder = folder;
            PlatformStore.Table<Account>("accounts").Add(new Account { AccountID = "a1", EntityName = "ann@example.com", EmailAddress = "ann@example.com", CreatedOnDate = new DateTime(2020, 1, 2) });
            PlatformStore.Table<Credential>("credentials").Add(new Credential { AccountID = "a1", UserID = "ann@example.com", Password = "secret", FacebookID = "fb1" });
            PlatformStore.Table<Group>("groups").Add(new Group { GroupId = "g1", EntityName = "Designers", AccountIDs = { "a1" } });
            // g2 has no members, which gives the empty-role case.
            PlatformStore.Table<Group>("groups").Add(new Group { GroupId = "g2", EntityName = "Empty" });
            PlatformStore.Table<FacebookUser>("facebook").Add(new FacebookUser { FacebookID = "fb1", Code = "code1", AccessToken = "token1" });
        }

        public void Dispose()
        {
            // Tests set HttpContext.Current; clearing it here keeps the next test from seeing the
            // previous request.
            System.Web.HttpContext.Current = null;
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }
    }
}
