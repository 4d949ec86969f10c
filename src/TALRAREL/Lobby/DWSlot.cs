using App.Resources;
using UnityEngine;
using UnityEngine.UI;

namespace TALRAREL.Lobby
{
    /// <summary>
    /// One row of the shop's deposit/withdraw history. SetData fills the texts and activates the
    /// row, so pooled rows appear only once they hold data.
    /// </summary>
    public class DWSlot : MonoBehaviour
    {
        [SerializeField] Text _type;                            // 입금/출금
        [SerializeField] Text _state;                           // 처리 상태

        public void SetData(DWData data)
        {
            _type.text = data.Type == 0 ? StringTable.GetDWDepositText() : StringTable.GetDWWithdrawText();
            _state.text = data.State;
            gameObject.SetActive(true);
        }
    }
}
