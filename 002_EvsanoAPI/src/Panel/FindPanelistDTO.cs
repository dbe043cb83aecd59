/*
 * Row type for panelist searches: each column carries the DataTableSearchable attribute, with Id
 * marked as key and the name, email and phone fields flagged as personal. ToDTO turns a row into a
 * PanelistDTO, and the virtual PanelistAttributes lets a subclass supply attribute data that ToDTO
 * then copies along.
 */
using Evsano.API.DTO;
using Evsano.API.Panel;
using System;
using System.Collections.Generic;

namespace Evsano.API.Panel
{
    public class FindPanelistDTO
    {
        /// <summary>
        /// IsKey marks Id as the key column of the row.
        /// </summary>
        [DataTableSearchable(IsKey = true)]
        public int Id { get; set; }

        [DataTableSearchable]
        public int PanelId { get; set; }

        [DataTableSearchable]
        public string UserName { get; set; }

        /// <summary>
        /// IsPersonalField is set on FirstName, LastName, Email and Phone only.
        /// </summary>
        [DataTableSearchable(IsPersonalField = true)]
        public string FirstName { get; set; }

        [DataTableSearchable(IsPersonalField = true)]
        public string LastName { get; set; }

        [DataTableSearchable(IsPersonalField = true)]
        public string Email { get; set; }

        [DataTableSearchable(IsPersonalField = true)]
        public string Phone { get; set; }

        [DataTableSearchable]
        public DateTime? DateOfBirth { get; set; }
        [DataTableSearchable]
        public Gender Gender { get; set; }
        
        [DataTableSearchable]
        public string Language { get; set; }
        
        [DataTableSearchable]
        public string TimeZone { get; set; }

        [DataTableSearchable]
        public PanelistStatus Status { get; set; }

        [DataTableSearchable]
        public DateTime? LastModification { get; set; }

        [DataTableSearchable]
        public DateTime CreatedOn { get; set; }

        [DataTableSearchable]
        public DateTime? ConfirmedOn { get; set; }
        
        /// <summary>
        /// Returns a new empty list on each read, so anything added to it is lost; subclasses
        /// override it to supply real attributes.
        /// </summary>
        public virtual ICollection<PanelistAttributeDTO> PanelistAttributes => new List<PanelistAttributeDTO>();

        /// <summary>
        /// Copies the fields one by one; PanelistAttributes is read through the virtual property,
        /// so a subclass's list is the one passed on.
        /// </summary>
        public PanelistDTO ToDTO()
        {
            return new PanelistDTO
            {
                Id = Id,
                PanelId = PanelId,
                FirstName = FirstName, 
                LastName = LastName, 
                UserName = UserName,
                Email = Email,
                Phone = Phone,
                Gender = Gender,
                DateOfBirth = DateOfBirth,
                Language = Language,
                TimeZone = TimeZone,
                Status = Status,
                LastModification = LastModification,
                CreatedOn = CreatedOn,
                ConfirmedOn = ConfirmedOn,
                PanelistAttributes = PanelistAttributes
            };
        }
    }
}
