/*
 * Defines a fixed set of shared status instances, each with a wire name, a success or error label,
 * a default message and a body-allowed flag. Callers compare codes by reference, as ApiManager
 * does with NO_CONTENT, so Name alone does not identify a code. SWITCHING_PROTOCOLS shares "ok"
 * with OK, and both communication-format codes share one name. ApiManager uses Message as the
 * fallback text in error responses.
 */
#region Using
#endregion
namespace CALRIBEX.LANVARO.API
{
    public class StatusCode
    {
        public static readonly StatusCode OK = new StatusCode(true, "ok", Status.Success, "OK");
        public static readonly StatusCode SWITCHING_PROTOCOLS = new StatusCode(true, "ok", Status.Success, "Switching protocols");

        public static readonly StatusCode INVALID_STATE = new StatusCode(true, "invalid_state", Status.Error, "Invalid state");

        /// <summary>
        /// NOT_MODIFIED, NO_CONTENT and RESET_CONTENT are the only codes created with bodies not
        /// allowed.
        /// </summary>
        public static readonly StatusCode NOT_MODIFIED = new StatusCode(false, "not_modified", Status.Success, "Not modified");
        public static readonly StatusCode CREATED = new StatusCode(true, "created", Status.Success, "Item was created");
        public static readonly StatusCode FOUND = new StatusCode(true, "found", Status.Success, "Item found");
        public static readonly StatusCode NO_CONTENT = new StatusCode(false, "no_content", Status.Success, "No content");
        public static readonly StatusCode RESET_CONTENT = new StatusCode(false, "reset_content", Status.Success, "Reset content");
        public static readonly StatusCode PARTIAL_CONTENT = new StatusCode(true, "partial_content", Status.Success, "Partial content");

        public static readonly StatusCode INVALID_GATEWAY = new StatusCode(true, "invalid_gateway", Status.Error, "Invalid gateway");
        public static readonly StatusCode INVALID_REQUEST = new StatusCode(true, "invalid_request", Status.Error, "Invalid request");
        public static readonly StatusCode PATH_NOT_FOUND = new StatusCode(true, "path_not_found", Status.Error, "Path does not exist");
        public static readonly StatusCode MODEL_ERROR = new StatusCode(true, "model_error", Status.Error, "A model error has occured");
        public static readonly StatusCode SERVER_ERROR = new StatusCode(true, "server_error", Status.Error, "An unknown server error has occured");
        public static readonly StatusCode APPLICATION_NOT_CONFIGURED = new StatusCode(true, "application_not_configured", Status.Error, "The application is not yet configured");
        public static readonly StatusCode APPLICATION_UPDATING = new StatusCode(true, "application_is_updating", Status.Error, "The application is updating, please try again later");
        public static readonly StatusCode DATASTORE_OUTDATED = new StatusCode(true, "datastore_outdated", Status.Error, "The datastore is outdated");
        public static readonly StatusCode CONFLICT = new StatusCode(true, "conflict", Status.Error, "The resource already exists");

        public static readonly StatusCode NOT_AUTHENTICATED = new StatusCode(true, "not_authenticated", Status.Error, "Not authenticated");
        public static readonly StatusCode NOT_IMPLEMENTED = new StatusCode(true, "not_implemented", Status.Error, "Not implemented");
        public static readonly StatusCode NOT_AUTHORIZED = new StatusCode(true, "not_authorized", Status.Error, "Not authorized");
        public static readonly StatusCode METHOD_NOT_ALLOWED = new StatusCode(true, "not_supported", Status.Error, "Method is not allowed");

        public static readonly StatusCode INVALID_RESPONSE_COMMUNICATION_FORMAT = new StatusCode(true, "invalid_communicationformat", Status.Error, "Invalid response communication format");
        public static readonly StatusCode INVALID_REQUEST_COMMUNICATION_FORMAT = new StatusCode(true, "invalid_communicationformat", Status.Error, "Invalid request communication format");
        public static readonly StatusCode INVALID_SERIALIZATION_FORMAT = new StatusCode(true, "invalid_serializationformat", Status.Error, "Invalid serialization format");

        /// <summary>
        /// The string sent to clients. ToString returns it.
        /// </summary>
        public string Name
        {
            get;
            private set;
        }
        public Status Label
        {
            get;
            set;
        }

        public string Message
        {
            get;
            private set;
        }

        public bool IsBodyAllowed()
        {
            return _isBodyAllowed;
        }

        private bool _isBodyAllowed = true;
        /// <summary>
        /// This overload leaves Message null.
        /// </summary>
        private StatusCode(bool isBodyAllowed, string name, Status label)
        {
            _isBodyAllowed = isBodyAllowed;
            this.Name = name;
            this.Label = label;
        }
        private StatusCode(bool isBodyAllowed, string name, Status label, string message)
        {
            _isBodyAllowed = isBodyAllowed;
            this.Name = name;
            this.Label = label;
            this.Message = message;
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
