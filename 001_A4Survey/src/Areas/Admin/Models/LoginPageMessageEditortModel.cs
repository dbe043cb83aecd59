/*
 * Holds English and French title and message text for the login page, plus a display window.
 * Either bound of the window may be left null.
 */
using System;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Areas.Admin.Models
{
    public class LoginPageMessageEditortModel
    {
        public string EnglishTitle { get; set; }
        public string EnglishMessage { get; set; }
        public string FrenchTitle { get; set; }
        public string FrenchMessage { get; set; }
        public DateTime? DisplayFrom { get; set; }
        public DateTime? DisplayUntil { get; set; }
    }
}
