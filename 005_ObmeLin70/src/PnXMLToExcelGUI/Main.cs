using System;
using PnXMLToExcelGUI;
using System.Windows.Forms;

namespace PnXMLToExcelGUI {

static class Program
{
static CollectParams cp;

static EventHandler OnApplicationIdle = new EventHandler( Application_Idle );

// Main-------------------------------------
[STAThread]
static void Main()
// -----------------------------------------
{
 // Both calls must come before any form is created.
 Application.EnableVisualStyles();
 Application.SetCompatibleTextRenderingDefault(false);

// Add an Idle event handler
 cp = new CollectParams();
 // cp is set first because the handler dereferences it; IdleUpdate runs whenever the message queue
 // empties.
 Application.Idle += OnApplicationIdle;
 Application.Run(cp);
}

// Call IdleUpdate method on CollectParams instance
// -------------------------------------
static void Application_Idle(object sender, EventArgs e)
// -------------------------------------
{
   cp.IdleUpdate(); 
}

} // End Program class

} // End namespace 
