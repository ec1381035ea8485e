// Stand-in for the game's script host: the base class of every script, with only the members
// that ScriptManager calls.
using System;
using System.Threading;

namespace GTA
{
    public abstract class Script : IDisposable
    {
        // Internal, not private: ScriptManager looks them up on the script's own subclass.
        internal bool _running;
        internal string _filename;
        internal ScriptDomain _scriptdomain;
        internal Thread _thread;

        public event EventHandler Tick;

        protected int Interval { get; set; }

        public string Name => GetType().FullName;

        public string Filename => _filename;

        public void Abort() => _running = false;

        // Starts the script in its domain, whose frames then raise its Tick.
        internal void Start()
        {
            _running = true;
            _scriptdomain._runningScripts.Add(this);
        }

        // Raises Tick every Interval milliseconds while the script runs.
        internal void MainLoop()
        {
            while (_running)
            {
                DoTick();
                Thread.Sleep(Interval);
            }
        }

        internal void DoTick() => Tick?.Invoke(this, EventArgs.Empty);

        public void Dispose() => Dispose(true);

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
