/*
 * Application-layer shapes for steam curing readings and beam records: full and reduced reading
 * DTOs, paged filters, and beam record inputs where only creation sets the beam.
 */
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.SteamCuring.Records.Dtos;

public class SteamCuringRecordDto : EntityDto<Guid>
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

/// <summary>
/// Keeps the reading fields of SteamCuringRecordDto and drops its id, client, component and code.
/// </summary>
public class SteamCuringRecordMinDto
{
    public DateTime RecordTime { get; set; }
    public int Status { get; set; }
    public int WorkTime { get; set; }
    public double Humidity { get; set; }
    public double Temperature1 { get; set; }
    public double Temperature2 { get; set; }
    public double Temperature3 { get; set; }
}

/// <summary>
/// Tests expect EndTime to exclude a reading made exactly then, while StartDate and EndDate cover
/// whole days: both set to one day keep its 01:00 and 23:00 readings but not 01:00 the next day.
/// </summary>
public class SteamCuringRecordGetListInput : PagedAndSortedResultRequestDto
{
    public Guid? ComponentId { get; set; }
    public Guid? ClientId { get; set; }
    public string Code { get; set; }
    public DateTime? StartTime { get; set; }
    public DateTime? EndTime { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
}

public class SteamCuringBeamRecordDto : EntityDto<Guid>
{
    public Guid BeamId { get; set; }
    public Guid ClientId { get; set; }
    public DateTime StartTime { get; set; }
    public DateTime? EndTime { get; set; }
}

public class SteamCuringBeamRecordGetListInput : PagedAndSortedResultRequestDto;

public class CreateSteamCuringBeamRecordDto : UpdateSteamCuringBeamRecordDto
{
    public Guid BeamId { get; set; }
}

public class UpdateSteamCuringBeamRecordDto
{
    public Guid ClientId { get; set; }
    public DateTime StartTime { get; set; }
    public DateTime? EndTime { get; set; }
}
