using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace NormeMex.Utility.UnitsBasic
{
    /// <summary>
    /// This creates one cached instance per unit type, built through its single non-public
    /// constructor. The lock is reentrant, so a constructor may call GetUnit on the same thread. A
    /// failed construction is not cached, so the next call tries again. Any failure during
    /// creation, such as no non-public constructor, more than one, or the constructor throwing,
    /// reaches the caller as a plain Exception with that message.
    /// </summary>
    public static class UnitFactory
    {
        /// <summary>
        /// A cache of units constructed by the GetUnit method.
        /// </summary>
        private static readonly Dictionary<Type, Unit> singletons = new Dictionary<Type, Unit>();

        /// <summary>
        /// Lock guarding the singletons cache.
        /// </summary>
        private static readonly object padlock = new object();

        /// <summary>
        /// Get the correct unit instance based on the type given
        /// Units are created using reflection based on their type only instances 
        /// will ever exist which effectively makes the Unit class a singleton,
        /// plus has the benefit of creation only when first requested.
        /// </summary>
        /// <param name="type">The type of unit to be returned</param>
        /// <returns>The unit</returns>
        public static Unit GetUnit(Type type)
        {
            Unit instance = null;

            // A null type returns null rather than throwing.
            if (type != null)
                instance = getInstance(type);

            return instance;
        }

        /// <summary>
        /// Returns an instance of the unit described by type.
        /// As units have non-public constructors (deliberatly) we have to do a bit of reflection to get at  
        /// the constructor and use that to create a valid workable instance.
        /// Once the instance has been created it will be cached in the private singletons dictionary
        /// for fast subsequent lookups.
        /// </summary>
        /// <param name="type">The unit to be created</param>
        /// <returns>The unit</returns>
        private static Unit getInstance(Type type)
        {
            // lock on the singletons dictionary to make it thread safe
            lock (padlock)
            {
                // Return if it exists already
                if (singletons.ContainsKey(type))
                    return singletons[type];

                // It doesn't so we will have to create it 
                try
                {
                    // GetConstructors returns an array of the defined constructors on the unit,
                    // Select the single one and invoke with a null value.
                    Unit result = (Unit)type.GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance).Single().Invoke(null);
                    // Store a reference in the singleton lookup
                    singletons[type] = result;
                    // Construction successful return the result
                    return result;
                }
                catch
                {
                    // Failed to create new unit, throw an exception
                    throw new Exception(type + " has no private or protected constructors.");
                }
            }
        }
    }
}
