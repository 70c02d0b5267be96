/*
 * Toggles a camera lock from a PlayMaker state. Entering while already locked unlocks and
 * finishes. Otherwise it locks the camera on the monster closest to the camera's forward direction
 * and disables touch look until the state exits.
 */
using System;
using System.Collections.Generic;
using com.lanbenex.ufps;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Monsters")]
	public class TrackingAliveMonster : FsmStateAction
	{
		public FsmGameObject Player;

		MonsterInfo target;
		FPSCamera camera;

		public TrackingAliveMonster()
		{
		}

		public override void OnEnter()
		{
			// Finish is called only on the unlock path; the lock path stays active so that OnExit
			// later restores touch look.
			if (FPSCameraLockTarget.Instance.IsLock)
			{
				FPSCameraLockTarget.Instance.Unlock ();
				base.Finish();
			}
            else
			{
                camera = Player.Value.GetComponentInChildren<FPSCamera>();

                DoTrackingTargetMonster();
                NGUITouchLook.CanControlLook = false;
                FPSCameraLockTarget.Instance.Lock(target, false);
			}
		}

		public override void OnLateUpdate()
		{
		}
		
		public override void OnExit()
		{
			this.DoExit();
            NGUITouchLook.CanControlLook = true;
		}

        void DoExit()
        {
            this.target = null;
        }

        void DoTrackingTargetMonster()
        {
            this.select(MonsterInfo.Monsters);
        }

        void select(List<MonsterInfo> group)
        {
            int count = group.Count;
            if (count == 0)
            {
				base.Finish();
                return;
            }

            if (count > 1)
            {
                // Sorts the shared MonsterInfo.Monsters list in place, so other users of that list
                // see the new order.
                group.Sort(SortMonsterInfo);
            }

            target = group[0];
        }


        int SortMonsterInfo(MonsterInfo a, MonsterInfo b)
        {
            // Angle between the view direction and the line to the chest. A monster straight ahead
            // scores 0° and one to the side 90°, so the straight-ahead one sorts first.
            float angleA = Vector3.Angle(camera.Transform.forward, a.ChestPosition - camera.Transform.position);
            float angleB = Vector3.Angle(camera.Transform.forward, b.ChestPosition - camera.Transform.position);

            return Comparer<float>.Default.Compare(angleA, angleB);
        }
    }
}
