/*
 * Event data carrying the entity passed in, which Entity uses for its Saving, Deleting and Loaded
 * events.
 */
using System;
using System.Security.Cryptography;

namespace CALRIBEX.LANVARO.Model 
{
	public class EntityOperationEventArgs : EventArgs
	{
        public EntityOperationEventArgs(IEntity instance)
        {
            Instance = instance;
        }

        public IEntity Instance { get; private set; }
	}
}
