/*
 * Jiggle hinge bar whose parent rigidbody is assigned in the inspector. At awake it records the
 * hinge point in the parent's local space and the parent-to-bar rotation, which the base
 * simulation reads every step.
 */
using System.Collections;
using CS.Essentials.Math;
using UnityEngine;

namespace GALDAVIA.Entities
{
    public class VehicleJiggleHingeBar : AJiggleHingeBar
    {
        [SerializeField] public Rigidbody2D parentRigidbody;

        private Vector2 localHingePosition;
        private Quaternion localToWorld;

        protected override Rigidbody2D ParentRigidbody => parentRigidbody;
        protected override Vector2 LocalHingePosition => localHingePosition;
        protected override Quaternion LocalToWorld => localToWorld;

        protected override IEnumerable AwakeEx()
        {
            // Waits only for base initialization, because the parent is serialized rather than
            // fetched as a service.
            yield return base.AwakeEx();
            localHingePosition = ParentRigidbody.GetPoint(transform.position.XY());
            localToWorld = parentRigidbody.transform.rotation.FromToRotation(transform.rotation);
        }
    }
}
