/*
 * One-shot task that asks the device-user data layer to reset device-user associations. It honours
 * cancellation only if the token is already signalled when Start is called.
 */
using Evsano.Data;
using System;
using System.Threading;

namespace Torrira.Task.Business
{
    public class ResetDeviceUsersAssociations : ICancellableTask
    {
        #region ICancellableTask Implementation

        public void Start(CancellationToken token)
        {
            if (token.IsCancellationRequested == true)
            {
                Console.WriteLine("Cancelled before running task started");
                return;
            }

            DataContext.Current.DeviceUser.ResetDeviceUsersAssociations();
        }

        public void Cancel()
        {
            /* No resources to release */
        }

        #endregion ICancellableTask Implementation
    }
}
