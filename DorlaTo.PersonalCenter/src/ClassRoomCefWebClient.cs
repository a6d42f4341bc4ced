/*
 * Handles messages from the CEF renderer process for the class room page. A message is first tried
 * as a JSON command in argument 0, and the AskQuestion action opens a modal question form.
 * Otherwise, a dorlato_getProperty message is answered with a named value sent back to the
 * renderer.
 */
using System;
using System.Text;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;
using System.Windows.Forms;
using DorlaTo.ModelService;
using DorlaTo.Common.Res;
using Newtonsoft.Json;
using DorlaTo.Platform.Core.MVVM;

namespace DorlaTo.PersonalCenter
{
    class ClassRoomCefWebClient : CefWebClient
    {
        public ClassRoomCefWebClient( CefWebBrowser core ) : base( core )
        {
        }

        protected override bool OnProcessMessageReceived( CefBrowser browser, CefProcessId sourceProcess, CefProcessMessage message )
        {
            // Any failure here is swallowed, such as argument 0 not being JSON or having no action
            // field, so the message still reaches the name switch below.
            try
            {
                dynamic obj = JsonConvert.DeserializeObject( message.Arguments.GetString( 0 ) );
                if( obj.action.Value.Equals( "AskQuestion" ) )
                {
                    string url = obj.arguments[ 0 ].Value;
                    // The form is created through the parent control's BeginInvoke, so it runs on
                    // that control's thread, and this handler returns without waiting for the
                    // dialog to close.
                    CefWebBrowser.FromCefBrowser( browser ).Parent.BeginInvoke( new MethodInvoker( () =>
                    {
                        FrmAskQuestion f = new FrmAskQuestion( url );
                        f.ShowDialog();
                    } ) );
                    return true;
                }
            }
            catch( Exception )
            {

            }

            switch( message.Name )
            {
                case "dorlato_getProperty":

                    // Argument 1 holds the property name, and the value goes into argument 2 of a
                    // copy, so the reply keeps the request's name and its other arguments.
                    string res = GetProperty( message.Arguments.GetString( 1 ) );
                    message = message.Copy();
                    message.Arguments.SetString( 2, res );
                    browser.SendProcessMessage( CefProcessId.Renderer, message );
                    return true;
            }

            return false;
        }

        private string GetProperty( string name )
        {
            switch( name )
            {
                case "loginQueryString":
                    {
                        return ClassRoomHelper.UserToQueryString();
                    }
                case "classList":
                    return ClassRoomHelper.GetClassList();

                case "currentClassRoomHost":
                    return ClassSpaceSvrManager.GetCurrentClassRoomHost();
            }
            return null;
        }
    }

}
