/*
 * Implements IProviderLogger by passing each Info and Error message, unchanged, to the NLog logger
 * given to the constructor, at the matching NLog level.
 */
using NLog;

namespace Evrifen.Teamcity.Loggers
{
    /// <summary>
    /// Writes through the given NLog logger.
    /// </summary>
    public class TeamcityLogger : IProviderLogger
    {
        private readonly ILogger _logger;

        public TeamcityLogger(ILogger logger)
        {
            _logger = logger;
        }

        public void Info(string message)
        {
            _logger.Info(message);
        }

        public void Error(string message)
        {
            _logger.Error(message);
        }
    }
}
