/*
 * Defines the stored reading, which copies a client's status, work time, humidity and three
 * temperatures at a record time, and the beam record linking a beam to a client from a start time
 * to an optional end, each with a repository over an in-memory list and marker application service
 * interfaces.
 */
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.SteamCuring.Records;

public class SteamCuringRecord : Entity<Guid>
{
    public Guid ClientId { get; set; }
    public Guid? ComponentId { get; set; }
    public string Code { get; set; }
    public DateTime RecordTime { get; set; }
    public int Status { get; set; }
    public int WorkTime { get; set; }
    public double Humidity { get; set; }
    public double Temperature1 { get; set; }
    public double Temperature2 { get; set; }
    public double Temperature3 { get; set; }
}

public class SteamCuringBeamRecord : Entity<Guid>
{
    public Guid BeamId { get; set; }
    public Guid ClientId { get; set; }
    public DateTime StartTime { get; set; }
    public DateTime? EndTime { get; set; }
}

public interface ISteamCuringRecordRepository : IRepository<SteamCuringRecord, Guid>;

/// <summary>
/// Inserts and deletes here raise EntityChangedEventData to any registered handlers; updates raise
/// it without touching the list.
/// </summary>
public class SteamCuringRecordRepository(IServiceProvider serviceProvider) : MemoryDbRepository<SteamCuringRecord>(serviceProvider), ISteamCuringRecordRepository;

public interface ISteamCuringBeamRecordRepository : IRepository<SteamCuringBeamRecord, Guid>;

public class SteamCuringBeamRecordRepository(IServiceProvider serviceProvider) : MemoryDbRepository<SteamCuringBeamRecord>(serviceProvider), ISteamCuringBeamRecordRepository;

public interface ISteamCuringRecordAppService : IApplicationService;

public interface ISteamCuringBeamRecordAppService : IApplicationService;
