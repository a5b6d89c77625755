/*
 * Base for commands exchanged as JSON with another process. A command serializes itself with its
 * name under "command", later receives the reply text, and then sets a shared AutoResetEvent so
 * that a thread blocked on it can resume. Subclasses add request fields by overriding
 * ToJsonString. They read extra reply fields by overriding UpdateResult after calling
 * CreatedResultJObject, which checks the reply's name and status. UpdateResult and CommandFailed
 * both set the event, so a reply and a failure each wake the waiting thread.
 */
using Newtonsoft.Json.Linq;
using SmartSwitchApp.Core.Utils.Logger;

namespace SmartSwitchApp.Core.FUS.FUSIPCServer.Commands
{
    internal abstract class FUSAbstractCommand : IFUSCommand
    {
        protected AutoResetEvent? _waitEvent;

        /// <summary>
        /// False until a parsed reply both names this command and reports "success".
        /// </summary>
        protected bool _commandResult;

        protected string _commandName;

        public FUSAbstractCommand(string commandName, ref AutoResetEvent waitEvent)
        {
            _waitEvent = waitEvent;
            _commandName = commandName;
        }

        public void CommandFailed()
        {
            _waitEvent?.Set();
        }

        protected JObject? CreateCommandJObject()
        {
            JObject jObject = new JObject();

            jObject.Add("command", _commandName);

            return jObject;
        }

        /// <summary>
        /// Implement in Command Class
        /// </summary>
        public virtual string ToJsonString()
        {
            JObject? jObject = CreateCommandJObject();
            return jObject.ToString();
        }

        /// <summary>
        /// When constructing a response from a resulting Json String containing the output of the command execution
        /// </summary>
        protected JObject CreatedResultJObject(string jsonString)
        {
            JObject jObject = JObject.Parse(jsonString);
            // If the reply lacks either key, ToString throws. The callers' catch blocks log the
            // error, and the event is still set afterwards.
            string? response_command = jObject["response_command"].ToString();
            string? response = jObject["response"].ToString();

            if (response_command == _commandName && response == "success")
            {
                _commandResult = true;

                return jObject;
            }
            else
            {
                _commandResult = false;

                return jObject;
            }
        }

        public virtual void UpdateResult(string jsonString)
        {
            if (string.IsNullOrEmpty(jsonString) == false)
            {
                try
                {
                    JObject jObject = CreatedResultJObject(jsonString);
                }
                catch (Exception ex)
                {
                    Logger.Instance.WriteErrorLog(ex);
                }
            }

            _waitEvent?.Set();
        }
    }
}
