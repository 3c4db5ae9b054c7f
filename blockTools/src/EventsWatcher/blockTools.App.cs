/*
 * Hooks a handler to AutoCAD's application-wide SystemVariableChanged event when built, and Undo
 * removes it again; a private flag makes repeated Do or Undo calls do nothing.
 */
using System;

using Common;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;

namespace EventsWatcher
{
   public class btApplicationEvents
   {
      public btApplicationEvents()
      {
         m_bDone = false;
         Do();
      }

      public void Do()
      {
         if (!m_bDone)
         {
            // The flag is set before subscribing, so a subscription that throws still counts as
            // done and a later Do will not retry until Undo clears it.
            m_bDone = true;
         }
         else
            return;

         try
         {
            Autodesk.AutoCAD.ApplicationServices.Core.Application.SystemVariableChanged += new Autodesk.AutoCAD.ApplicationServices.SystemVariableChangedEventHandler(callback_SystemVariableChanged);
         }
         catch (Exception ex)
         {
             Methods.Message(ex);
         }
      }

      public void Undo()
      {
         if (!m_bDone)
            return;
         try
         {
            // Removal with a newly built delegate works because delegates over the same target and
            // method compare equal.
            Autodesk.AutoCAD.ApplicationServices.Core.Application.SystemVariableChanged -= new Autodesk.AutoCAD.ApplicationServices.SystemVariableChangedEventHandler(callback_SystemVariableChanged);
         }
         catch (Exception ex)
         {
             Methods.Message(ex);
         }
         m_bDone = false;
      }

      private void callback_SystemVariableChanged(System.Object sender, SystemVariableChangedEventArgs e)
      {
         // The name comparison is exact and case-sensitive.
         if (e.Name == "VIEWDIR")
         {}
      }

      private bool m_bDone;
   }
}
