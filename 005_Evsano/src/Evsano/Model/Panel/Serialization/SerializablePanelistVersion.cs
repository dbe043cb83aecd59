/*
 * Flattens a panelist into a plain snapshot for serialization: profile fields are copied, and
 * related groups and attributes become plain names and values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Panel;

namespace Evsano.Model.Panel.Serialization
{
    public class SerializablePanelistVersion
    {
        public SerializablePanelistVersion()
        {
        }

        public SerializablePanelistVersion(Panelist panelist)
        {
            this.Id = panelist.Id;
            this.Email = panelist.Email;
            this.FirstName = panelist.FirstName;
            this.LastName = panelist.LastName;
            this.UserName = panelist.UserName;
            this.DateOfBirth = panelist.DateOfBirth;
            this.Gender = panelist.Gender;
            this.Status = panelist.Status;
            this.IsAnonymized = panelist.IsAnonymized;

            // Groups are reduced to their names in collection order, and duplicates are kept.
            this.Groups = (from o in panelist.Groups select o.Name).ToArray();
            // Attributes are keyed by their definition's Name, so ToDictionary throws
            // ArgumentException if two attributes share that name. Password is never set by this
            // constructor and stays null.
            this.Attributes = panelist.PanelistAttributes.ToDictionary(o => o.AttributeDefinition.Name, o => o.Value);
        }

        public int Id { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public Gender Gender { get; set; }
        public PanelistStatus Status { get; set; }
        public bool IsAnonymized { get; set; }
        public string[] Groups { get; set; }
        public Dictionary<string, string> Attributes { get; set; }
    }
}
