using System;
using System.Collections.Generic;
using System.Linq;
namespace CALRIBEX.ASF.Model.Validator
{
    /// <summary>
    /// Represents a model validation exception
    /// </summary>
    public class ModelValidationException : ModelException
    {
        /// <summary>
        /// The message is built once in the constructor, so issues added to the source sequence
        /// later do not appear in Message.
        /// </summary>
        string _message;

        /// <summary>
        /// Initializes a new <c>ModelValidationException</c> instance, with the specified list of <see cref="ModelValidationIssue"/> objects.
        /// </summary>
        public ModelValidationException(IEnumerable<ModelValidationIssue> issues)
        {
            // The sequence is kept as given and is enumerated here and again by any reader of
            // Issues; a lazy query is evaluated each time.
            Issues = issues;

            var text = new System.Text.StringBuilder();

            text.AppendLine("Your model contains errors, review the list below.");

            // Each issue contributes one line through its own ToString, so the wording depends on
            // the concrete issue type.
            foreach (var item in Issues)
            {
                text.AppendLine(item.ToString());
            }

            _message = text.ToString();
        }

        /// <summary>
        /// Gets the <see cref="ModelValidationIssue"/> objects causing this exception
        /// </summary>
        public IEnumerable<ModelValidationIssue> Issues { get; private set; }

        /// <summary>
        /// Gets the exception message
        /// </summary>
        public override string Message
        {
            get
            {
                return _message;
            }
        }
    }

    /// <summary>
    /// Represents a model validation issue
    /// </summary>
    public abstract class ModelValidationIssue
    {
        /// <summary>
        /// Gets the issue type
        /// </summary>
        public ModelValidationType Type { get; protected set; }

        /// <summary>
        /// Gets the issue description
        /// </summary>
        public string Description { get; protected set; }
    }

    /// <summary>
    /// Represents a validation issue in a module
    /// </summary>
    public class ModuleValidationIssue : ModelValidationIssue
    {
        /// <summary>
        /// Gets the module type
        /// </summary>
        public Type ModuleType { get; private set; }

        /// <summary>
        /// Initializes a new <c>ModuleValidationIssue</c> instance, with the specified <see cref="ModelValidationType"/> type, module type and description
        /// </summary>
        public ModuleValidationIssue(ModelValidationType type, Type moduleType, string description)
        {
            ModuleType = moduleType;
            Type = type;
            Description = description;
        }

        /// <summary>
        /// Returns a string representing the current validation issue
        /// </summary>
        public override string ToString()
        {
            // ModuleType must not be null here, or reading FullName throws while the exception
            // message is being built.
            return string.Format("The module '{0}' is not implemented well. reason: '{1}'", ModuleType.FullName, Description);
        }
    }

    /// <summary>
    /// Represents a validation issue in a method within an entity
    /// </summary>
    public class ModelMethodValidationIssue : ModelValidationIssue
    {
        /// <summary>
        /// Initializes a new <c>ModelMethodValidationIssue</c> with the specified entity type, issue type, method name and description
        /// </summary>
        public ModelMethodValidationIssue(Type entityType, ModelValidationType type, string methodName, string description)
        {
            EntityType = entityType;
            Type = type;
            MethodName = methodName;
            Description = description;
        }

        /// <summary>
        /// Gets the entity type
        /// </summary>
        public Type EntityType { get; set; }

        /// <summary>
        /// Gets the method name
        /// </summary>
        public string MethodName { get; set; }

        /// <summary>
        /// Returns a string representing the current validation issue
        /// </summary>
        public override string ToString()
        {
            // Errors report that the method could not be added; any other type reports it as not
            // implemented well.
            if (Type == ModelValidationType.Error)
            {
                return string.Format("{0}: Could not add method {1}.{2}, reason: {3}", Type, EntityType, MethodName, Description);
            }

            return string.Format("{0}: {1}.{2} is not implemented well, reason: {3}", Type, EntityType, MethodName, Description);
        }
    }

    /// <summary>
    /// Represents a validation issue in an entity
    /// </summary>
    public class ModelEntityValidationIssue : ModelValidationIssue
    {
        /// <summary>
        /// Initializes a new <c>ModelEntityValidationIssue</c> with the specified entity type,
        /// <c>ModelValidationType</c>, property name and description
        /// </summary>
        public ModelEntityValidationIssue(Type entityType, ModelValidationType type, string propertyName, string description)
        {
            EntityType = entityType;
            Type = type;
            PropertyName = propertyName;
            Description = description;
        }

        /// <summary>
        /// Gets or sets the entity type
        /// </summary>
        public Type EntityType { get; set; }

        /// <summary>
        /// Gets or sets the property name
        /// </summary>
        public string PropertyName { get; set; }

        /// <summary>
        /// Returns a string representing the current validation issue
        /// </summary>
        public override string ToString()
        {
            // The wording depends on two things: whether the issue is an error, and whether a
            // property name was given. A null or empty name describes the whole type.
            if (Type == ModelValidationType.Error)
            {
                if (!string.IsNullOrEmpty(PropertyName))
                {
                    return string.Format("{0}: Could not add property {1}.{2}, reason: {3}", Type, EntityType, PropertyName, Description);
                }
                else
                {
                    return string.Format("{0}: Could not add type {1}, reason: {2}", Type, EntityType, Description);
                }
            }
            if (!string.IsNullOrEmpty(PropertyName))
            {
                return string.Format("{0}: {1}.{2} is not implemented well, reason: {3}", Type, EntityType, PropertyName, Description);
            }
            else
            {
                return string.Format("{0}: {1} is not implemented well, reason: {2}", Type, EntityType, Description);
            }
        }
    }

    /// <summary>
    /// Represents a model validation result
    /// </summary>
    public class ModelValidationResult
    {
        /// <summary>
        /// Initializes a new ModelValidationResult instance
        /// </summary>
        public ModelValidationResult()
        {
            Issues = new List<ModelValidationIssue>();
        }

        /// <summary>
        /// Gets a collection of <c>ModelValidationIssue</c> occurring at validation
        /// </summary>
        public List<ModelValidationIssue> Issues { get; set; }

        /// <summary>
        /// Gets a collection of error-type issues
        /// </summary>
        public IEnumerable<ModelValidationIssue> Errors
        {
            get
            {
                // This query is deferred, so it reflects issues added after the property was read.
                return Issues.Where(i => i.Type == ModelValidationType.Error);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the model is valid
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Any issue makes the model invalid, including issues that are not errors;
                // HasErrors counts errors only.
                return Issues.Count == 0;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the object validation resulted in errors.
        /// </summary>
        public bool HasErrors
        {
            get
            {
                return Issues.Where(i => i.Type == ModelValidationType.Error).Count() > 0;
            }
        }

        /// <summary>
        /// Adds an <c>ModuleValidationIssue</c> instance to the current collection
        /// </summary>
        public void AddModuleIssue(ModelValidationType type, Type moduleType, string description)
        {
            Issues.Add(new ModuleValidationIssue(type, moduleType, description));
        }

        /// <summary>
        /// Adds an <c>ModelMethodValidationIssue</c> instance to the current collection
        /// </summary>
        public void AddMethodIssue(ModelValidationType type, Type entityType, string methodName, string description)
        {
            Issues.Add(new ModelMethodValidationIssue(entityType, type, methodName, description));
        }

        /// <summary>
        /// Adds a new <c>ModelEntityValidationIssue</c> instance to the current collection
        /// </summary>
        public void Add(ModelValidationType type, Type entityType, string propertyName, string description)
        {
            Issues.Add(new ModelEntityValidationIssue(entityType, type, propertyName, description));
        }

        /// <summary>
        /// Adds a new <c>ModelEntityValidationIssue</c> instance to the current collection
        /// </summary>
        public void Add(ModelValidationType type, Type entityType, string description)
        {
            // The property name is null, so ToString reports the issue against the whole type.
            Issues.Add(new ModelEntityValidationIssue(entityType, type, null, description));
        }
    }
}
