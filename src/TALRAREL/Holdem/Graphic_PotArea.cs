/*
 * Shows a pot on screen: it stores two amounts, writes a formatted label and stacks chip objects
 * at an anchor point. SetPot first clears any previous chips. It hides the area when por is zero;
 * otherwise it shows the area and, when anim is set, builds chips from the pool and slides each
 * one to the anchor. StartAnimation repeats that slide after a short delay, and RefreshPotText
 * rebuilds the label from the stored amounts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TALRAREL.Holdem
{
    public class Graphic_PotArea : MonoBehaviour
    {
        [SerializeField] private Text t_pot;
        [SerializeField] private Transform tr_chipPos;

        private List<Graphic_HoldemChip> list_betChip = new List<Graphic_HoldemChip>();

        private long por;
        private long pot;
        public void SetPot(Master_Holdem master, long por, long pot, Transform target, Pool_Holdem pool, bool anim)
        {
            this.por = por;
            this.pot = pot;

            // ClearChips also deactivates the object, so a zero por leaves the area hidden and
            // empty.
            ClearChips();

            if (por == 0)
                return;

            gameObject.SetActive(true);
            // The second amount is passed doubled, while the fields keep the undoubled value, so
            // RefreshPotText produces the same label.
            t_pot.text = HoldemUtility.FormatAmountByModeD(por, pot * 2, false);

            if (anim)
            {
                if (list_betChip == null)
                {
                    list_betChip = new List<Graphic_HoldemChip>();
                }
                list_betChip.AddRange(HoldemUtility.BuildChipListThousands(por, pot, pool, true));

                for (int i = 0; i < list_betChip.Count; i++)
                {
                    list_betChip[i].setSortAm(i + 1);
                    // Each chip's target is raised 0.03 units per index, so the third chip (i = 2)
                    // lands 0.06 above tr_chipPos, and sort order i + 1 draws later chips on top.
                    list_betChip[i].MoveChip(list_betChip[i].transform.position, new Vector2(tr_chipPos.position.x, tr_chipPos.position.y + 0.03f * i), false, 0.25f);
                }
            }
        }
        public void ClearChips()
        {
            foreach (var item in list_betChip)
            {
                item.delete();
            }
            list_betChip.Clear();

            gameObject.SetActive(false);
        }

        public void RefreshPotText()
        {
            // Skips reformatting while the area is hidden, that is, after ClearChips or after a
            // SetPot with zero por.
            if (!gameObject.activeSelf)
                return;

            t_pot.text = HoldemUtility.FormatAmountByModeD(por, pot * 2, false);
        }

        public void StartAnimation()
        {
            StartCoroutine(co_after());
        }

        IEnumerator co_after()
        {
            // After a 0.1 second wait, this uses the same targets and sort order as SetPot.
            yield return new WaitForSeconds(0.1f);
            for (int i = 0; i < list_betChip.Count; i++)
            {
                list_betChip[i].setSortAm(i + 1);
                list_betChip[i].MoveChip(list_betChip[i].transform.position, new Vector2(tr_chipPos.position.x, tr_chipPos.position.y + 0.03f * i), false, 0.25f);
            }
        }

        public Vector3 GetChipPosition()
        {
            return tr_chipPos.position;
        }
    }

}
