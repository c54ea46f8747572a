/*
 * Round-trips IpcFlags and UpdateClass through Serialize and Deserialize into fresh instances. It
 * also checks that UpdateClass leaves its local-only fields out of the JSON.
 */
using Brilara.Honeypot.Classes;

namespace Brilara.Honeypot.Tests;

public class MessageClassTests
{
    [Fact]
    public void IpcFlagsRoundTrip()
    {
        var flags = new IpcFlags();

        flags.Deserialize(new IpcFlags { PreferredPort = 9600, PreferredLanguage = "spanish" }.Serialize());

        Assert.Equal((9600, "spanish"), (flags.PreferredPort, flags.PreferredLanguage));
    }

    [Fact]
    public void UpdateClassRoundTripLeavesOutLocalFields()
    {
        var published = new DateTime(2026, 5, 4, 3, 2, 1);
        var json = new UpdateClass
        {
            Version = "2.0.00",
            Details = "Fixes",
            PublishingDate = published,
            ErrorMessage = "none",
            IsNewVersion = true,
        }.Serialize();
        var update = new UpdateClass();

        update.Deserialize(json);

        Assert.Equal(("2.0.00", "Fixes", published), (update.Version, update.Details, update.PublishingDate));
        // Checking the raw JSON text shows these properties are never written, not merely ignored
        // on reading.
        Assert.DoesNotContain(nameof(UpdateClass.ErrorMessage), json);
        Assert.DoesNotContain(nameof(UpdateClass.IsNewVersion), json);
    }
}
