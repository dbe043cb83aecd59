/*
 * Builds a login-failure message on each read from three inputs: the remaining attempt count, an
 * optional lockout period in minutes and the IsMfa flag. All are set only by the constructor.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class LockedOutException : Exception
    {
        public string Username { get; private set; }
        public string Context { get; private set; }
        public int RemainingAttempts { get; private set; }
        public int? LockedOutPeriod { get; private set; }
        public bool IsMfa { get; private set; }

        public LockedOutException(string username, string context, int remainingAttempts, int? lockedOutPeriod, bool isMfa = false)
        {
            this.Username = username;
            this.Context = context;
            this.RemainingAttempts = remainingAttempts;
            this.LockedOutPeriod = lockedOutPeriod;
            this.IsMfa = isMfa;
        }

        public override string Message
        {
            get
            {
                // Exactly one attempt left selects the LastLoginAttempt template; any other count,
                // including 0 or less, selects AccountLocked.
                string message = RemainingAttempts == 1 ? Resources.Exceptions.LastLoginAttempt : Resources.Exceptions.AccountLocked;
                // The chosen template is filled with the code wording when IsMfa is true, and with
                // the username-or-password wording otherwise.
                message = string.Format(message, IsMfa ? Resources.Exceptions.LastLoginAttempt_Code : Resources.Exceptions.LastLoginAttempt_UsernameOrPassword);
                // At zero or fewer attempts, a positive lockout period replaces the message with
                // AccountLockedPeriod. A null or 0 period keeps the formatted AccountLocked text.
                if (RemainingAttempts <= 0)
                {
                    if (this.LockedOutPeriod.HasValue)
                    {
                        if (this.LockedOutPeriod.Value > 0)
                        {
                            TimeSpan timespan = TimeSpan.FromMinutes(this.LockedOutPeriod.Value);

                            string period = string.Empty;

                            // Hours and Minutes are TimeSpan components, and Hours ranges from 0
                            // to 23, so whole days are left out. For example, 90 minutes gives the
                            // 1-hour text, a space, then 30 minutes, while 60 gives the hour text
                            // with no trailing space.
                            if (timespan.Hours > 0)
                            {
                                period = string.Format(Resources.Exceptions.HoursLength, timespan.Hours) + (timespan.Minutes > 0 ? " " : String.Empty);
                            }

                            if (timespan.Minutes > 0)
                            {
                                period = period + string.Format(Resources.Exceptions.MinutesLength, timespan.Minutes);
                            }

                            message = string.Format(Resources.Exceptions.AccountLockedPeriod, period);
                        }
                    }
                }
                return message;
            }
        }
    }
}
