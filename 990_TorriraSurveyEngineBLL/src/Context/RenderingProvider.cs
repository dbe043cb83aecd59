/*
 * Process-wide holder for the rendering engine; Instance stays null until Initialize runs, and
 * each Initialize call replaces the previous holder.
 */
using Evsano.API.SurveyEngine;

namespace Torrira.SurveyEngine.BLL.Context
{
    public class RenderingProvider
    {
        private static RenderingProvider instance = null;

        public static RenderingProvider Instance
        {
            get
            {
                return instance;
            }
        }

        public IRenderingEngine Engine { get; private set; }

        private RenderingProvider(IRenderingEngine engine)
        {
            Engine = engine;
        }

        public static void Initialize(IRenderingEngine engine)
        {
            instance = new RenderingProvider(engine);
        }
    }
}
