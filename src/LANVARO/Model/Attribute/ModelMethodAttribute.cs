using System;
using CALRIBEX.LANVARO.Mapping;

namespace CALRIBEX.LANVARO.Model.Attribute {
    /// <summary>
    /// Marks a method outside any method declaration.
    /// </summary>
    /// <example>Use this for the login functionality.</example>
    [AttributeUsage(AttributeTargets.Method)]
    public class ModelMethodAttribute : InstanceMappingAttribute {

        /// <summary>
        /// Creates a new ModelMethodAttribute instance.
        /// </summary>
        public ModelMethodAttribute() {
            
        }

        /// <summary>
        /// Gets or sets a message shown when the method is invoked public by the user, there are two message that can be provided, this message is shown 
        /// directly after the invocation of the method and remains visible until the invocation is finished.
        /// </summary>
        /// <example>Example: Retrieving data. </example>
        public String InvokedMessage {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets a message shown before the invocation of the method happens. This would allow you to make it clear what is about to happen to
        /// the end user of the software.
        /// </summary>
        /// <example>For example when the user has to provide confirmation button. </example>
        public String ConfirmMessage {
            get;
            set;
        }

        /// <summary>
        /// Message shown in the top of the badge when invoking the method from the interface..
        /// </summary>
        public string IntroMessage
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a group name to group in the ribbon. If a name is set, the method will be available 
        /// in a context menu instead of the ribbon bars.
        /// </summary>
        public String GroupName {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a string indicating the label of the execute button in the interface.
        /// </summary>
        public String ExecuteLabel {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the title of the method.
        /// </summary>
        public String Title {
            get;
            set;
        }

    
        /// <summary>
        /// Applies the mapping for a method instance.
        /// </summary>
        /// <param name="instance">Instance to apply mapping to.</param>
        public override void Apply(MethodMapping instance) {
            // Every value is copied, including nulls, so unset properties clear any value already
            // set.
            base.Apply(instance);
            instance.InvokedMessage = this.InvokedMessage;
            instance.ConfirmMessage = this.ConfirmMessage;
            instance.IntroMessage = this.IntroMessage;
            instance.GroupName = this.GroupName;
            instance.Title = this.Title;
            instance.ExecuteLabel = this.ExecuteLabel;
        }

	}

    /// <summary>
    /// Marks a method outside any method declaration.
    /// </summary>
    /// <example>Use this for the login functionality.</example>
    [AttributeUsage(AttributeTargets.Method)]
    public class VirtualModelMethodAttribute : ModelMethodAttribute {
	    
    }
}
