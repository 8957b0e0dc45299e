using Assets.SimpleAndroidNotifications;
using Crystal;
using UnityEngine;
using Xunit;
using static EventManager;

public class DeviceTests : SceneTest
{
    [Fact]
    public void FirstScheduleAlwaysSchedulesLaterOnlyWhenOnAndDisableCancelsAll()
    {
        // With the encrypted setting under this key at 0, the first schedule is still made and
        // marks notifications as requested, and a repeat call adds nothing.
        PlayerPrefs.SetString("ffc60000", Crypto.EncryptInt32(0));
        Notify.Schedule(60, "NotifQuest");
        Assert.Equal((1, System.TimeSpan.FromSeconds(60), "Oopstacles", "A new quest is ready!"),
            Assert.Single(NotificationManager.Scheduled));
        Assert.True(Settings.GetNotifyRequested());
        Notify.Schedule(60, "NotifQuest");
        Assert.Single(NotificationManager.Scheduled);

        // With the setting at 1 this later schedule is kept, so a notify event with true leaves
        // two scheduled, and one with false cancels them all.
        PlayerPrefs.SetString("ffc60000", Crypto.EncryptInt32(1));
        Notify.Schedule(30, "NotifQuest");
        FireNotify(new NotifyEventArgs(true));
        Assert.Equal(2, NotificationManager.Scheduled.Count);
        FireNotify(new NotifyEventArgs(false));
        Assert.Empty(NotificationManager.Scheduled);
    }

    [Fact]
    public void PermissionAnswerOnALaterFrameSetsTheRequestedFlagAndRaisesPermit()
    {
        PermitEventArgs got = null;
        OnPermit += e => got = e;
        NoodlePermissionGranter.UserGrants = true;
        // The answer lands only after a frame, so the handler has not run before Host.Frame and
        // got stays null.
        Permit.Request(Permission.CAMERA);
        Assert.Null(got);
        Host.Frame();
        Assert.True(Permit.Camera);
        Assert.False(Permit.RecordAudio);
        Assert.True(got.Granted);
        Assert.Equal(Permission.CAMERA, got.Permission);

        NoodlePermissionGranter.UserGrants = false;
        Permit.Request(Permission.RECORD_AUDIO);
        Host.Frame();
        Assert.True(Permit.Camera);
        Assert.False(got.Granted);
        Assert.Equal(Permission.RECORD_AUDIO, got.Permission);

        // A permission request is needed on the default platform but not once the platform is
        // iPhone.
        Assert.True(Permit.IsRequired());
        Host.Platform = RuntimePlatform.IPhonePlayer;
        Assert.False(Permit.IsRequired());
    }

    [Fact]
    public void FeedbackOpenDisablesDebugInputAndCloseRestoresIt()
    {
        DebugInput input = Find<DebugInput>();
        FireFeedback(new FeedbackEventArgs(FeedbackState.Open));
        Assert.False(input.enabled);
        FireFeedback(new FeedbackEventArgs(FeedbackState.Close));
        Assert.True(input.enabled);
    }

    [Fact]
    public void FeedbackCloseRestoresStateAtWakeAndDisabledManagerLeavesInput()
    {
        DebugInput input = Find<DebugInput>();
        // The scene's manager is destroyed so that the one built from the prefab (Enable set to
        // true) is the only manager on the event. It wakes while input is disabled, so closing
        // feedback restores that disabled state even though input was re-enabled in between.
        Object.Destroy(Find<FeedbackManager>());
        input.enabled = false;
        GameObject pfb = Host.Prefab("Feedback");
        Host.Set(pfb.AddComponent<FeedbackManager>(), "Enable", true);
        Object.Instantiate(pfb);
        input.enabled = true;
        FireFeedback(new FeedbackEventArgs(FeedbackState.Open));
        FireFeedback(new FeedbackEventArgs(FeedbackState.Close));
        Assert.False(input.enabled);

        // This manager keeps its default Enable value, and opening feedback then leaves the input
        // enabled.
        input.gameObject.AddComponent<FeedbackManager>();
        input.enabled = true;
        FireFeedback(new FeedbackEventArgs(FeedbackState.Open));
        Assert.True(input.enabled);
    }
}
