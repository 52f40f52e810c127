/*
 * Serves create, read, update, delete and list operations for beam steam-curing records through
 * the ABP CRUD base class, and adds a lookup by beam id. The list query loads records with their
 * details and applies no filtering from the input. Single reads, lists and the beam-id lookup are
 * all checked against the same policy name.
 */
using Zalvotia.Ics.SteamCuring.Localization;
using Zalvotia.Ics.SteamCuring.Records.Dtos;
using System;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Application.Services;
using Volo.Abp.Data;
using Volo.Abp.Domain;
using Volo.Abp.Domain.Repositories;


namespace Zalvotia.Ics.SteamCuring.Records;

public class SteamCuringBeamRecordAppService : CrudAppService<
            SteamCuringBeamRecord,
            SteamCuringBeamRecordDto,
            Guid,
            SteamCuringBeamRecordGetListInput,
            CreateSteamCuringBeamRecordDto,
            UpdateSteamCuringBeamRecordDto>, ISteamCuringBeamRecordAppService
{
    private readonly ISteamCuringBeamRecordRepository _repository;

    protected override string GetPolicyName { get; set; } = "SteamCuring.SteamCuringBeamRecord";
    protected override string GetListPolicyName { get; set; } = "SteamCuring.SteamCuringBeamRecord";
    public SteamCuringBeamRecordAppService(ISteamCuringBeamRecordRepository repository)
        : base(repository)
    {
        _repository = repository;

        LocalizationResource = typeof(SteamCuringResource);
        ObjectMapperContext = typeof(SteamCuringApplicationModule);
    }
    protected override async Task<IQueryable<SteamCuringBeamRecord>> CreateFilteredQueryAsync(SteamCuringBeamRecordGetListInput input)
    {
        // The input is not used, so a list call returns all records the repository exposes; only
        // the base class's paging and sorting then apply.
        return await _repository.WithDetailsAsync();
    }
    public virtual async Task<SteamCuringBeamRecordDto> GetByBeamIdAsync(Guid beamId) {
        await CheckPolicyAsync(GetPolicyName);
        // If no record has this beam id, entity is null and is passed to the mapping step as it
        // is.
        var entity = await _repository.FirstOrDefaultAsync(_ => _.BeamId == beamId);
        return await MapToGetOutputDtoAsync(entity);
    }
}
