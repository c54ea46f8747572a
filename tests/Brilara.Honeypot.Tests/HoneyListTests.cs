/*
 * Exercises HoneyList's JSON save-and-load round trip, loading from a missing file, out-of-range
 * replacement and malformed JSON, plus Honey's address version. xUnit creates a new instance for
 * each test, so each test gets its own temporary folder and list. Dispose releases the list and
 * deletes the folder with its contents.
 */
using Brilara.Honeypot.Classes;
using Brilara.Honeypot.Enumerations;

namespace Brilara.Honeypot.Tests;

public sealed class HoneyListTests : IDisposable
{
    private readonly DirectoryInfo folder = Directory.CreateTempSubdirectory();
    private readonly HoneyList list = new();

    public void Dispose()
    {
        list.Dispose();
        folder.Delete(true);
    }

    /// <summary>
    /// Only the port varies between samples, so ports identify which honeys survive each step.
    /// </summary>
    private static Honey Sample(int port) => new()
    {
        Address = "10.0.0.1",
        Port = port,
        Plugins = { "logger" },
        Exceptions = { "10.0.0.9" },
        ParallelExecution = false,
        Enabled = false,
    };

    [Fact]
    public void SavedListLoadsBackEachHoney()
    {
        var path = Path.Combine(folder.FullName, "honeypots.lst");
        list.AddHoney(Sample(21));
        list.AddHoney(Sample(22));
        // This replaces index 1, the port-22 honey, so the reloaded order must be 21 then 23.
        list.ReplaceHoney(Sample(23), 1);
        list.SaveToFile(path);
        list.Clear();
        Assert.Empty(list.HiveSnapshot);

        list.LoadFromFile(path);

        Assert.Equal([21, 23], list.HiveSnapshot.Select(h => h.Port));
        var honey = list.HiveSnapshot[1];
        Assert.Equal(("10.0.0.1", false, false), (honey.Address, honey.ParallelExecution, honey.Enabled));
        Assert.Equal(["logger"], honey.Plugins);
        Assert.Equal(["10.0.0.9"], honey.Exceptions);
    }

    [Fact]
    public void LoadFromMissingFileLeavesListEmpty()
    {
        list.AddHoney(Sample(21));

        // A missing file is expected to empty the list, not to keep the port-21 honey added above.
        list.LoadFromFile(Path.Combine(folder.FullName, "missing.lst"));

        Assert.Empty(list.HiveSnapshot);
    }

    [Fact]
    public void ReplaceOutOfRangeChangesNothing()
    {
        list.AddHoney(Sample(21));

        // For a one-item list both -1 and 1 (equal to the count) are out of range, and neither
        // call may change the list.
        list.ReplaceHoney(Sample(99), -1);
        list.ReplaceHoney(Sample(99), 1);

        Assert.Equal(21, Assert.Single(list.HiveSnapshot).Port);
    }

    [Fact]
    public void BadJsonThrowsAndKeepsList()
    {
        list.AddHoney(Sample(21));

        // "[{" is truncated JSON: the exception must surface and the existing honey must stay.
        Assert.ThrowsAny<System.Text.Json.JsonException>(() => list.Deserialize("[{"));

        Assert.Equal(21, Assert.Single(list.HiveSnapshot).Port);
    }

    [Theory]
    [InlineData("10.0.0.1", IpType.IPv4)]
    [InlineData("fe80::1", IpType.IPv6)]
    [InlineData("not-an-address", IpType.None)]
    public void IPVersionFollowsAddress(string address, IpType expected)
    {
        Assert.Equal(expected, new Honey { Address = address }.IPVersion);
    }
}
