using System;
using System.Threading.Tasks;
using Windows4FendaToFileRepair.Helper;

namespace Program.Tests
{
    /// <summary>
    /// Serves an engine client's pipes in this process, as the program's worker mode does, until disposed
    /// </summary>
    public sealed class EngineWorker : IAsyncDisposable
    {
        private readonly NamedPipeBase _engine;
        private readonly Task _serving;

        public EngineWorker(NamedPipeBase engine)
        {
            _engine = engine;
            _serving = Task.Run(() => RepairWorker.Serve(engine.WritePipeName, engine.ReadPipeName));
        }

        public async ValueTask DisposeAsync()
        {
            _engine.NamePipeDispose();
            await _serving.WaitAsync(TimeSpan.FromSeconds(5));
        }
    }
}
