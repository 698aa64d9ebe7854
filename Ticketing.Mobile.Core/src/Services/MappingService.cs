/*
 * Wraps one AutoMapper mapper, built once at construction from two-way maps between DTOs and
 * models, and every public method delegates to it.
 */
using AutoMapper;
using Ticketing.Mobile.Common.Dto;
using Ticketing.Mobile.Core.Data.Models;
using Ticketing.Mobile.Core.Models.TeamModels;
using Ticketing.Mobile.Core.Models.Tickets;

namespace Ticketing.Mobile.Core.Services
{
    internal class MappingService : Interface.IMappingService
    {
        private MapperConfiguration _config;
        private Mapper _mapper;

        public MappingService()
        {
            // The configuration runs SetupMappings, so all maps exist before the mapper is built.
            _config = new MapperConfiguration(SetupMappings);
            _mapper = new Mapper(_config);
        }

        public T Map<T>(object source) => _mapper.Map<T>(source);


        /// <summary>
        /// The source type comes from the runtime object, so a null source throws before mapping.
        /// </summary>
        public T Map<T>(object source, System.Type destinationType) =>
            (T) _mapper.Map(source, source.GetType(), destinationType);


        public T Clone<T>(T source) => Map<T>(source);


        private void SetupMappings(IMapperConfigurationExpression cfg)
        {
            // ReverseMap also registers the opposite direction.
            cfg.CreateMap<IdentityDto, Identity>().ReverseMap();
            cfg.CreateMap<SoldTicketDto, TicketModel>().ReverseMap();
            cfg.CreateMap<TeamDto, TeamModel>().ReverseMap();
            cfg.CreateMap<SoldTicketDto, TicketModel>().ReverseMap();
        }
    }
}
