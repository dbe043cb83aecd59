/*
 * Flat question record that combines the ids and display names of its questionnaire, block and
 * category with its type and text; Name, Category and Type carry the DataTableSearchable
 * attribute.
 */
using System;
using System.Linq.Expressions;
using Evsano.API.DTO;
using Evsano.API.Entities;
using Evsano.API.Enums;
using System.ComponentModel.DataAnnotations;

namespace Evsano.API.Library
{
    public class QuestionDTO
    {
        public int QuestionnaireId { get; set; }
        public string Questionnaire { get; set; }
        public int BlockId { get; set; }
        public string Block { get; set; }
        public int Id { get; set; }

        [DataTableSearchable]
        public string Name { get; set; }

        [DataTableSearchable]
        public string Category { get; set; }

        public int CategoryId { get; set; }

        [DataTableSearchable]
        public string Type { get; set; }

        /// <summary>
        /// Reads the localized label stored under the key "QuestionTypes" followed by Type, so Type
        /// "X" reads the key "QuestionTypesX"; ResourceManager.GetString returns null when no such
        /// key exists.
        /// </summary>
        public string TypeFormatted
        {
            get { return Evsano.Resources.Types.ResourceManager.GetString("QuestionTypes" + Type); }
        }

        public int TypeId { get; set; }

        public string Text { get; set; }
    }
}
