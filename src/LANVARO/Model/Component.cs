/*
 * Two components are equal when they have the same runtime type and the same value from
 * EntityStore.GenerateHashCode, which also serves as their hash code.
 */
using CALRIBEX.LANVARO.Model;

namespace CALRIBEX.LANVARO.Model
{
    public class Component
    {
        public override int GetHashCode()
        {
            return EntityStore.GenerateHashCode(this);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (GetType() != obj.GetType())
            {
                return false;
            }

            return obj.GetHashCode() == GetHashCode();
        }
    }
}
