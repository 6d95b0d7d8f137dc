/*
 * Starts, stops or recycles a named IIS application pool by invoking the matching method on its
 * WMI object in the root\MicrosoftIISV2 namespace of the given machine, local or remote.
 */
using System;
using System.Management;

namespace Jalrono.Util.ADSI
{
    public class IISController
    {
        public enum AppPoolAction
        {
            Start,
            Stop,
            Recycle
        }

        public static void ControlAppPool( string user, string password, string machine, string appPool, AppPoolAction action )
        {
            ConnectionOptions co = new ConnectionOptions();
            ManagementScope scope;
            // Credentials are attached only when the name differs from this machine's, compared
            // case-sensitively; a local scope uses the caller's own identity.
            if ( Environment.MachineName != machine )
            {
                co.Username = user;
                co.Password = password;
                co.Impersonation = ImpersonationLevel.Impersonate;
                co.Authentication = AuthenticationLevel.PacketPrivacy;
                scope = new ManagementScope( @"\\" + machine + @"\root\MicrosoftIISV2", co );
            }
            else
            {
                scope = new ManagementScope( @"\\" + machine + @"\root\MicrosoftIISV2" );
            }

            string objectPath = "IIsApplicationPool.Name='W3SVC/AppPools/" + appPool + "'";

            using ( ManagementObject appPoolObject = new ManagementObject( objectPath ) )
            {
                appPoolObject.Scope = scope;
                // Start and Recycle map to their own method names; any other action value invokes
                // Stop.
                appPoolObject.InvokeMethod( action == AppPoolAction.Start ? "Start" : action == AppPoolAction.Recycle ? "Recycle" : "Stop", null );
            }
        }
    }
}
