/*
 * Mobile input that runs the base Update and adds nothing of its own.
 */
using UnityEngine;

namespace com.lanbenex.ufps
{
    public class FPSInputMobile : vp_FPInputMobile
    {
        protected override void Update()
        {
            base.Update();

        }
    }
}
