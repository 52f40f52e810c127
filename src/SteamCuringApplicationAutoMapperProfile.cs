/*
 * Declares the AutoMapper maps between clients, records and beam records and their DTOs. Records
 * have only outbound maps, while clients and beam records can also be mapped back from their input
 * DTOs.
 */
using AutoMapper;
using Zalvotia.Ics.SteamCuring.Clients;
using Zalvotia.Ics.SteamCuring.Clients.Dtos;
using Zalvotia.Ics.SteamCuring.Records;
using Zalvotia.Ics.SteamCuring.Records.Dtos;

namespace Zalvotia.Ics.SteamCuring;

public class SteamCuringApplicationAutoMapperProfile : Profile
{
    public SteamCuringApplicationAutoMapperProfile()
    {
        CreateMap<SteamCuringClient, SteamCuringClientDto>();
        // MemberList.Source makes validation require that every input DTO member maps onto the
        // entity, rather than that every entity member is filled.
        CreateMap<CreateUpdateSteamCuringClientDto, SteamCuringClient>(MemberList.Source);

        CreateMap<SteamCuringRecord, SteamCuringRecordDto>();
        CreateMap<SteamCuringRecord, SteamCuringRecordMinDto>();

        CreateMap<SteamCuringBeamRecord, SteamCuringBeamRecordDto>();
        CreateMap<CreateSteamCuringBeamRecordDto, SteamCuringBeamRecord>(MemberList.Source);
        CreateMap<UpdateSteamCuringBeamRecordDto, SteamCuringBeamRecord>(MemberList.Source);
    }
}
