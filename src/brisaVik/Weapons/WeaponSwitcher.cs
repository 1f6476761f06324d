/*
 * Picks a weapon index at random, in proportion to each binding's prob, and returns 0 if the loop
 * matches none.
 */
using UnityEngine;

namespace brisaVik.Weapons
{
	public class WeaponSwitcher : MonoBehaviour
	{

        [System.Serializable]
        public class WeaponBinding
        {
            public AbstractWeapon weapon;
            public float prob = 0.5f;
        }


		public WeaponBinding[] weapons;

		public int PickWeapon()
		{
            float totProb = 0.0f;
            foreach (var wb in weapons)
                totProb += wb.prob;
            // With probs 0.5 and 1.5, a draw below 0.5 out of the total 2 returns 0, and the rest
            // return 1.
            float probPick = Random.value * totProb;
            totProb = 0.0f;
            int count = weapons.Length;
            for (int i = 0; i < count; i++)
            {
                if (probPick < weapons[i].prob)
                    return i;
                probPick -= weapons[i].prob;
            }
            return 0;
		}
	}
}
