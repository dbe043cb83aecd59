/*
 * Turns permission flags into CSS classes, HTML attributes and JavaScript variable declarations,
 * embeds the user's permissions in the page as a hidden field, replaces personal data in
 * collections, and issues short-lived signed tokens for a telephony dashboard. The client-id
 * permission overloads look up a per-client security context and then pass the permissions to the
 * overload that serializes them, so every path writes the same hidden-field format.
 */
using Evsano.API.DTO;
using Evsano.API.MultiMode;
using Evsano.API.Security;
using Evsano.Data;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Text;
using System.Web;
using System.Web.Mvc;

namespace System.Web.Mvc.Html
{
    public static class SecurityHelper
    {
        /// <summary>
        /// Returns the class "disabled" when editing is not allowed, and the caller's edit class
        /// otherwise.
        /// </summary>
        public static string DisabledIf(bool canEdit, string editClass)
        {
            if (!canEdit)
            {
                return "disabled";
            }
            return editClass;
        }

        public static string WriteCanModify(bool canModify)
        {
            // bool.ToString gives "True" or "False", which are not JavaScript literals, so the
            // text is lower-cased: true yields "var canModify = true;".
            return String.Format("var canModify = {0};", canModify.ToString().ToLower());
        }

        public static string OutputDisabledHtmlIf(bool condition)
        {
            // The empty string adds no attribute to the tag when the condition is false.
            if (!condition)
                return "";
            return "disabled=disabled";
        }

        public static object WriteSecurityJS(bool canModify, bool canDelete)
        {
            // For example, (true, false) gives "var canModify = true; var canDelete = false;".
            return String.Format("{0} var canDelete = {1};", WriteCanModify(canModify), canDelete.ToString().ToLower());
        }

        public static string WriteCanAction(bool canAction, string name)
        {
            // The name is inserted verbatim after "can", so "Export" with true yields "var
            // canExport = true;".
            return String.Format("var can{0} = {1};", name, canAction.ToString().ToLower());
        }

        public static string GetPermissionState(this HtmlHelper html, int value)
        {
            string response;

            // Values 2 and 1 map to check squares and values -1 and -2 to minus squares. Only 1
            // and -1 add a colour class, and any other value, including 0, gets the empty square.
            switch (value)
            {
                case 2:
                    response = "fa-check-square";
                    break;
                case 1:
                    response = "fa-check-square fa-green";
                    break;
                case -1:
                    response = "fa-minus-square fa-red";
                    break;
                case -2:
                    response = "fa-minus-square";
                    break;
                default:
                    response = "fa-square-o";
                    break;
            }

            return response;
        }

        public static MvcHtmlString CurrentItemSecurityInfo(this HtmlHelper htmlHelper, int clientId, string currentItemName)
        {
            var result = MvcHtmlString.Empty;
            // When the route has no value under this key, the method returns empty. Otherwise the
            // value is converted to an int and looked up as a Survey, whatever the key name.
            if (htmlHelper.ViewContext.RouteData.Values.ContainsKey(currentItemName))
            {
                int entityId = Convert.ToInt32(htmlHelper.ViewContext.RouteData.Values[currentItemName]);
                result = htmlHelper.SecurityInfo(clientId, entityId, ObjectType.Survey);
            }
            return result;
        }

        public static MvcHtmlString SecurityInfo(this HtmlHelper htmlHelper, int clientId, int id, params ObjectType[] types)
        {
            var permissions = MultiModeContext.GetMultiMode(clientId).Security.GetUserPermissionsObject(id, types);
            return htmlHelper.SecurityInfo(permissions);
        }

        public static MvcHtmlString SecurityInfo(this HtmlHelper htmlHelper, int clientId, ObjectType type)
        {
            var permissions = MultiModeContext.GetMultiMode(clientId).Security.GetUserPermissionsObject(type);
            return htmlHelper.SecurityInfo(permissions);
        }

        public static MvcHtmlString SecurityInfo(this HtmlHelper htmlHelper, MultiModeObjectPermissionsDTO permissions)
        {
            string json = JsonConvert.SerializeObject(permissions);
            // Base64 of the UTF-8 JSON keeps quotes in the serialized permissions from breaking
            // the value attribute. To read it back, decode the Base64 and then parse the JSON.
            return htmlHelper.Hidden("user-permissions", Convert.ToBase64String(Encoding.UTF8.GetBytes(json)));
        }

        public static void Obfuscate<T>(IEnumerable<T> obfuscatables, Func<T, bool> condition = default) where T : IObfuscatable
        {
            foreach (var obfuscatable in obfuscatables)
            {
                // With the default null condition every item is changed in place. Otherwise only
                // the items that the predicate accepts are changed.
                if (condition == null || condition(obfuscatable)) obfuscatable.ReplacePersonalDataWithPlaceholder();
            }
        }

        public static string CreateTelephonyDashboardToken(int commandCenterUserId, string userName, string context)
        {
            // The HMAC key is the two settings joined into one string and read as ASCII bytes. A
            // validator needs these same bytes.
            string tokenKey = DataContext.Config.GetApplicationSetting<string>("CommandCenter_CryptoKey")
                              + DataContext.Config.GetApplicationSetting<string>("CommandCenter_CryptoVector");

            SymmetricSecurityKey key = new SymmetricSecurityKey(Encoding.ASCII.GetBytes(tokenKey));

            Claim[] claims = new[] {
                new Claim(ClaimTypes.NameIdentifier, commandCenterUserId.ToString()),
                new Claim(ClaimTypes.Name, userName),
                new Claim("Context", context),
                new Claim(JwtRegisteredClaimNames.Iss, "Torrira.Acuity"),
                new Claim(JwtRegisteredClaimNames.Aud, "Torrira.Telephony.Dashboard"),
                new Claim(JwtRegisteredClaimNames.Sub, userName),
                new Claim(JwtRegisteredClaimNames.Jti, Guid.NewGuid().ToString()),
            };

            // The token is signed with HMAC-SHA256 and expires three minutes after creation. It
            // also carries a new GUID as its JWT id on each call.
            var tokenDescriptor = new SecurityTokenDescriptor
            {
                Subject = new ClaimsIdentity(claims),
                Expires = DateTime.UtcNow.AddMinutes(3),
                SigningCredentials = new SigningCredentials(key, SecurityAlgorithms.HmacSha256)
            };

            var tokenHandler = new JwtSecurityTokenHandler();
            var token = tokenHandler.CreateToken(tokenDescriptor);
            return tokenHandler.WriteToken(token);
        }
    }
}
