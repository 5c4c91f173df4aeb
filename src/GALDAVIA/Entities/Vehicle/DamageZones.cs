using System.Linq;
using UnityEngine;

namespace GALDAVIA.Entities.Vehicle
{
    /// <summary>
    /// Reports the collisions of the vehicle's body: the impulse summed over the contacts, the first
    /// contact's point and the other collider.
    /// </summary>
    public class VehicleDamageZone : MonoBehaviour
    {
        public event System.Action<float, Vector2, Collider2D> ImpulseApplied;

        private void OnCollisionEnter2D(Collision2D collision)
        {
            ImpulseApplied?.Invoke(collision.contacts.Sum(contact => contact.normalImpulse), collision.contacts[0].point, collision.collider);
        }
    }

    /// <summary>
    /// Reports the collisions of an axle: the impulse summed over the contacts and the first
    /// contact's point.
    /// </summary>
    public class AxleDamageZone : MonoBehaviour
    {
        public event System.Action<float, Vector2> ImpulseApplied;

        private void OnCollisionEnter2D(Collision2D collision)
        {
            ImpulseApplied?.Invoke(collision.contacts.Sum(contact => contact.normalImpulse), collision.contacts[0].point);
        }
    }
}
