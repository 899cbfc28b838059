using Calbezo.Apps.PassKey.Database;
using Calbezo.Apps.PassKey.Forms;
using Calbezo.Common.Library;
using Xunit;

namespace Calbezo.Tests.PassKey;

/// <summary>
/// The rules of the PassKey store.
/// </summary>
public class StoreTests : PassKeyTest
{
    [Fact]
    public void AUserIsSavedAndReloadedWithItsServicesAndAccounts()
    {
        var user = new User { HashedPasswords = [Username, "p1".GetSlowCalbezoHash(MainControl.GlobalTimeFactor)], QrCodeDuration = 2500, Passwords = ["p1"] };
        var account = new Account { Label = "Work", Username = "me@example.org", Password = "s3cret", LastUpdate = new DateTime(2024, 5, 1) };
        user.Services.Add(new Service { ServiceName = "Mail", ServiceUrl = "https://mail.example.org", Accounts = [account] });
        user.Save();

        var loaded = LoadUser("p1");
        Assert.Equal(Username, loaded.Username);
        Assert.Equal(user.UserId, loaded.UserId);
        Assert.Empty(loaded.Passwords);
        Assert.Equal(2500, loaded.QrCodeDuration);
        var service = Assert.Single(loaded.Services);
        Assert.Equal(("Mail", "https://mail.example.org", user.Services[0].ServiceId), (service.ServiceName, service.ServiceUrl, service.ServiceId));
        var reloaded = Assert.Single(service.Accounts);
        Assert.Equal((account.AccountId, "Work (me@example.org)", "s3cret", new DateTime(2024, 5, 1)), (reloaded.AccountId, reloaded.ToString(), reloaded.Password, reloaded.LastUpdate));
    }

    [Fact]
    public void LogsAreKeptAcrossAReloadAndOnlyTheSessionsOnesAreCurrent()
    {
        var logs = new UserLogs(Username, "key");
        logs.AddLog("u", "Attempt to login with 1 passwords");
        logs.AddLog("u", "Login timeout reached with saving changes");
        Assert.Equal("Attempt to login with 1 passwords", logs.GetCurrentLoginLog("u")?.LogMessage);
        Assert.Equal("Login timeout reached with saving changes", logs.GetCurrentLoginTimeoutLog("u")?.LogMessage);
        Assert.Null(logs.GetCurrentLoginLog("other"));
        Assert.Null(logs.GetCurrentMigrationLog("u"));

        Thread.Sleep(20);
        var reloaded = UserLogs.Load(Username, "key");
        Assert.Equal(["Attempt to login with 1 passwords", "Login timeout reached with saving changes"], reloaded.Logs.Select(x => x.LogMessage));
        Assert.Null(reloaded.GetCurrentLoginLog("u"));
        Assert.Throws<YSecurityErrorException>(() => UserLogs.Load(Username, "wrong"));
    }
}
