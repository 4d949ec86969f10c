using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

/// <summary>
/// Swaps the TMP field's background sprite and hides its hint while focused.
/// </summary>
public class TmpInputFieldSprite : MonoBehaviour
{
    public TMP_InputField inputFieldTmp;      // 인스펙터에서 TMP InputField 할당
    public TextMeshProUGUI placeholder;           // PlaceHolder 텍스트 컴포넌트
    public Sprite defaultSprite;
    public Sprite changeSprite;

    private Image fieldImage;

    void Awake()
    {
        // Awake dereferences the field, so it must be assigned before the object wakes.
        fieldImage = inputFieldTmp.GetComponent<Image>();
    }

    void OnDisable()
    {
        // Paired with OnEnable so repeated enable cycles never stack duplicate listeners.
        inputFieldTmp.onSelect.RemoveListener(HidePlaceholder_OnSelect);
        inputFieldTmp.onDeselect.RemoveListener(ShowPlaceholder_OnDeselect);
    }

    void OnEnable()
    {
        // 구독 추가
        inputFieldTmp.onSelect.AddListener(HidePlaceholder_OnSelect);
        inputFieldTmp.onDeselect.AddListener(ShowPlaceholder_OnDeselect);
    }

    // 선택됐을 때: 플레이스홀더 숨기고 배경 스프라이트 변경
    private void HidePlaceholder_OnSelect(string _)
    {
        placeholder.gameObject.SetActive(false);
        if (fieldImage != null)
        {
            fieldImage.sprite = changeSprite;
        }
    }

    // 선택이 해제됐을 때: 텍스트가 비어있으면 플레이스홀더 보이기, 배경 초기 스프라이트로 복원
    private void ShowPlaceholder_OnDeselect(string _)
    {
        // Reads the field's live text rather than the event argument; the hint returns only when
        // empty.
        if (string.IsNullOrEmpty(inputFieldTmp.text))
        {
            placeholder.gameObject.SetActive(true);
        }
        if (fieldImage != null)
        {
            fieldImage.sprite = defaultSprite;
        }
    }
}
