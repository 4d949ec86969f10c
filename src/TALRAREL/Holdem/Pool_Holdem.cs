/*
 * Hands out game objects from six inspector-assigned pools: player cards and chips, plus four
 * effect pools. Each of the four effect getters spawns an object and sets its local scale to 1.5
 * on x and y before returning it; the two-argument Vector3 sets z to 0. ReturnCardAndChips resets
 * only the card and chip pools, so spawned effect objects are not touched by it.
 */
using UnityEngine;

namespace TALRAREL.Holdem
{
    public class Pool_Holdem : MonoBehaviour
    {
        [SerializeField]
        private ObjectPool playerCardPool;
        [SerializeField]
        private ObjectPool chipPool;
        [SerializeField]
        private ObjectPool batAttackPool;
        [SerializeField]
        private ObjectPool batHitPool;
        [SerializeField]
        private ObjectPool poopAttackPool;
        [SerializeField]
        private ObjectPool poopHitPool;

        public void ReturnCardAndChips()
        {
            this.playerCardPool.Reset_Pool();
            this.chipPool.Reset_Pool();
        }
        public GameObject GetPlayerCard()
        {
            return this.playerCardPool.Spawn_Pool();
        }
        public GameObject GetChip()
        {
            return this.chipPool.Spawn_Pool();
        }
        public GameObject GetBatAttack()
        {
            GameObject pooplg = this.batAttackPool.Spawn_Pool();
            // The scale is set on every spawn rather than once, so a reused pooled object comes
            // back at 1.5 whatever scale it was left at.
            pooplg.transform.localScale = new Vector3(1.5f, 1.5f);           
            return pooplg;
        }
        public GameObject GetBatHit()
        {
            GameObject pooplg = this.batHitPool.Spawn_Pool();
            pooplg.transform.localScale = new Vector3(1.5f, 1.5f);          
            return pooplg;
        }
        public GameObject GetPoopAttack()
        {
            GameObject pooplg = this.poopAttackPool.Spawn_Pool();
            pooplg.transform.localScale = new Vector3(1.5f, 1.5f); 
            return pooplg;
        }
        public GameObject GetPoopHit()
        {
            GameObject pooplg = this.poopHitPool.Spawn_Pool();
            pooplg.transform.localScale = new Vector3(1.5f, 1.5f);           
            return pooplg;
        }
    }
}
