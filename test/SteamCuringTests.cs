/*
 * Exercises the steam curing services through a fresh ABP application per test: each test seeds
 * clients, cached readings or stored records and checks filters, totals, permission refusals and
 * the cache. The constructor signs in before Initialize, and SignIn replaces the whole claim set
 * whenever a test calls it.
 */
using System.Security.Claims;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Authorization;
using Volo.Abp.Domain.Entities;
using Xunit;
using Zalvotia.Ics.SteamCuring;
using Zalvotia.Ics.SteamCuring.Clients;
using Zalvotia.Ics.SteamCuring.Clients.Dtos;
using Zalvotia.Ics.SteamCuring.Records;
using Zalvotia.Ics.SteamCuring.Records.Dtos;

public class SteamCuringTests : IDisposable
{
    private readonly IAbpApplicationWithInternalServiceProvider _app = AbpApplicationFactory.Create<SteamCuringApplicationModule>();
    private static readonly DateTime Day = new(2026, 12, 1);

    public SteamCuringTests()
    {
        SignIn("Client", "Client.Create", "Client.Update", "Client.Delete", "Record");
        _app.Initialize();
    }

    public void Dispose() => _app.Dispose();

    private T Get<T>() => _app.ServiceProvider.GetRequiredService<T>();
    private SteamCuringClientAppService Clients => Get<SteamCuringClientAppService>();
    private SteamCuringRecordAppService Records => Get<SteamCuringRecordAppService>();
    private SteamCuringCacheManager Cache => Get<SteamCuringCacheManager>();

    /// <summary>
    /// SignIn("Record") yields one Permission claim "SteamCuring.SteamCuringRecord"; SignIn() with
    /// no arguments leaves no permissions, so checked calls are refused.
    /// </summary>
    private static void SignIn(params string[] permissions) => Thread.CurrentPrincipal =
        new ClaimsPrincipal(new ClaimsIdentity(permissions.Select(p => new Claim("Permission", "SteamCuring.SteamCuring" + p))));

    private static Task RefusedAsync(Func<Task> call) => Assert.ThrowsAsync<AbpAuthorizationException>(call);

    private async Task<Guid> CreateAsync(string code) =>
        (await Clients.CreateAsync(new CreateUpdateSteamCuringClientDto { Code = code, Name = "Chamber" })).Id;

    /// <summary>
    /// Only Status is set, to 2, so a status of 2 marks a cached reading and 0 its absence.
    /// </summary>
    private Task SetReadingAsync(Guid clientId) => Cache.SetRecordAsync(new SteamCuringRecordDto { ClientId = clientId, Status = 2 });

    private async Task<Guid> SeedClientsAsync()
    {
        await SetReadingAsync(await CreateAsync("C01"));
        return await CreateAsync("C02");
    }

    /// <summary>
    /// Inserts through the repository, bypassing the service, at Day plus 1, 23 and 25 hours; hours
    /// / 20 gives statuses 0, 1 and 1.
    /// </summary>
    private async Task<Guid> SeedRecordsAsync()
    {
        var id = Guid.NewGuid();
        foreach (var hours in new[] { 1, 23, 25 })
            await Get<ISteamCuringRecordRepository>().InsertAsync(new SteamCuringRecord
                { ClientId = id, ComponentId = id, Code = "C01", RecordTime = Day.AddHours(hours), Status = hours / 20 });
        return id;
    }

    [Fact]
    public async Task Controllers_are_filtered_updated_and_deleted()
    {
        var id = await CreateAsync("C01");
        await CreateAsync("K03");
        // "C0" matches C01 but not K03, and the blank Name must filter nothing, leaving a total of
        // 1.
        Assert.Equal(1, (await Clients.GetListAsync(new SteamCuringClientGetListInput { Code = "C0", Name = " " })).TotalCount);
        await Clients.UpdateAsync(id, new CreateUpdateSteamCuringClientDto { Name = "Kiln" });
        Assert.Equal("Kiln", (await Clients.GetAsync(id)).Name);
        await Clients.DeleteAsync(id);
        // The deleted id is gone from the repository, whose GetAsync throws
        // EntityNotFoundException.
        await Assert.ThrowsAsync<EntityNotFoundException>(() => Clients.GetAsync(id));
    }

    [Fact]
    public async Task All_controllers_carry_the_cached_reading_where_there_is_one()
    {
        await SeedClientsAsync();
        // C01 got a cached reading with status 2 and C02 none, so in insertion order the statuses
        // read 2 then 0.
        Assert.Equal([2, 0], (await Clients.GetAllListAsync()).Items.Select(c => c.Status));
    }

    [Fact]
    public async Task Binding_needs_beam_management_alone()
    {
        var id = await CreateAsync("C01");
        SignIn("BeamManagement");
        Assert.Equal("B7", (await Clients.BindComponentAsync(id, new BindComponentSteamCuringClientDto { ComponentName = "B7" })).ComponentName);
        // BeamManagement alone binds, but updating needs Client.Update, which this principal
        // lacks.
        await RefusedAsync(() => Clients.UpdateAsync(id, new CreateUpdateSteamCuringClientDto()));
    }

    [Fact]
    public async Task Records_are_filtered_by_time_and_by_whole_dates()
    {
        var id = await SeedRecordsAsync();
        // With StartDate and EndDate both Day, the 01:00 and 23:00 records count and the one 25
        // hours in does not: 2.
        Assert.Equal(2, (await Records.GetListAsync(new SteamCuringRecordGetListInput { ComponentId = id, Code = "C0", StartDate = Day, EndDate = Day })).TotalCount);
        // From 2 to 25 hours, the 1-hour record falls before and the 25-hour one at the excluded
        // end, leaving 23 hours.
        var byTime = await Records.GetListAsync(new SteamCuringRecordGetListInput { ClientId = id, StartTime = Day.AddHours(2), EndTime = Day.AddHours(25) });
        Assert.Equal(Day.AddHours(23), (await Records.GetAsync(Assert.Single(byTime.Items).Id)).RecordTime);
    }

    [Fact]
    public async Task Records_of_a_component_leave_out_status_zero()
    {
        Assert.Equal(2, (await Records.GetListByComponentIdAsync(await SeedRecordsAsync())).Items.Count);
        SignIn();
        await RefusedAsync(() => Records.GetListByComponentIdAsync(Guid.Empty));
    }

    [Fact]
    public async Task Live_readings_have_a_placeholder_where_none_is_cached()
    {
        var unread = await SeedClientsAsync();
        Assert.Equal([2, 0], (await Records.GetCacheListAsync()).Items.Select(r => r.Status));
        // C02 has no cached reading, yet a reading naming its ClientId comes back.
        Assert.Equal(unread, (await Records.GetCacheAsync(unread)).ClientId);
        SignIn();
        await RefusedAsync(Records.GetCacheListAsync);
        await RefusedAsync(() => Records.GetCacheAsync(unread));
    }

    [Fact]
    public async Task Beam_records_are_found_by_beam()
    {
        var beams = Get<SteamCuringBeamRecordAppService>();
        var beam = Guid.NewGuid();
        // Creation passes under the constructor's permissions, yet lookup by beam is refused until
        // BeamRecord is granted.
        await beams.CreateAsync(new CreateSteamCuringBeamRecordDto { BeamId = beam, EndTime = Day });
        await RefusedAsync(() => beams.GetByBeamIdAsync(beam));
        SignIn("BeamRecord");
        Assert.Equal(Day, (await beams.GetByBeamIdAsync(beam)).EndTime);
    }

    [Fact]
    public async Task Controller_settings_reload_after_the_controller_changes()
    {
        // Before C09 exists the Name is null; after the insert it must read Chamber, so the first
        // result cannot stay cached.
        Assert.Null((await Cache.GetClientAsync("C09")).Name);
        await CreateAsync("C09");
        Assert.Equal("Chamber", (await Cache.GetClientAsync("C09")).Name);
    }

    [Fact]
    public async Task Live_reading_is_cached_by_controller()
    {
        var id = Guid.NewGuid();
        await SetReadingAsync(id);
        Assert.Equal(2, (await Cache.GetRecordAsync(id)).Status);
    }
}
