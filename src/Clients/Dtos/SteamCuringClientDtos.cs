/*
 * Application-layer shapes for steam curing clients: a read model mirroring the entity, a paged
 * filter, an input setting only Code and Name, and one setting only the component.
 */
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.SteamCuring.Clients.Dtos;

public class SteamCuringClientDto : EntityDto<Guid>
{
    public string Code { get; set; }
    public string Name { get; set; }
    public Guid? ComponentId { get; set; }
    public string ComponentName { get; set; }
    public int Status { get; set; }
    public int WorkTime { get; set; }
    public double Humidity { get; set; }
    public double Temperature1 { get; set; }
    public double Temperature2 { get; set; }
    public double Temperature3 { get; set; }
}

/// <summary>
/// Tests expect Code to match part of a code ("C0" finds C01) and a whitespace Name to filter
/// nothing.
/// </summary>
public class SteamCuringClientGetListInput : PagedAndSortedResultRequestDto
{
    public Guid? ComponentId { get; set; }
    public string Name { get; set; }
    public string Code { get; set; }
}

public class CreateUpdateSteamCuringClientDto
{
    public string Code { get; set; }
    public string Name { get; set; }
}

public class BindComponentSteamCuringClientDto
{
    public Guid? ComponentId { get; set; }
    public string ComponentName { get; set; }
}
