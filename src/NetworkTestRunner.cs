/*
 * Each Space key press starts a coroutine that sends one GET to a log endpoint carrying a login
 * entry, whose user field is Global_Data.qza passed through ToAsciiDomain. It then logs either the
 * response body or the error, and each press starts a separate request.
 */
using System.Collections;
using TALRAREL.Data;
using UnityEngine;
using UnityEngine.Networking;
using System;

public class NetworkTestRunner : MonoBehaviour
{
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Debug.LogError("요청들어감");
            StartCoroutine(test());
        }
    }

    /// <summary>
    /// Blank input, or a string that IdnMapping.GetAscii rejects, ends in ArgumentException, with
    /// the second case keeping the original as the inner exception; "abc" returns "abc".
    /// </summary>
    public static string ToAsciiDomain(string input)
    {
        // 입력 값이 null이거나 공백일 경우 예외 처리
        if (string.IsNullOrWhiteSpace(input))
        {
            throw new ArgumentException("입력 값이 null이거나 공백입니다.", nameof(input));
        }

        // IDN 변환기 생성
        System.Globalization.IdnMapping idnMapping = new System.Globalization.IdnMapping();

        try
        {
            // 입력 값을 Punycode로 변환
            string punycode = idnMapping.GetAscii(input);
            return punycode;
        }
        catch (ArgumentException ex)
        {
            throw new ArgumentException("Punycode 변환 중 오류가 발생했습니다.", ex);
        }
    }
    private IEnumerator test()
    {
        Debug.LogError("requestAPI Delete_Level: req.Url : ");
        string url = @"http://logserver.example/log?data[0][user]="+ToAsciiDomain(Global_Data.qza)+@"&data[0][ip]=&data[0][game]=BP&data[0][type]=login&data[0][status]=success&data[0][key3]=1111&data[0][key1]=2222&data[0][key2]=3333&data[0][data]={}";
        UnityWebRequest request = UnityWebRequest.Get(url);
        Debug.LogError("url"+request.url);
        // The coroutine resumes only after the request finishes or fails, so the result checked
        // below is final.
        yield return request.SendWebRequest(); // 웹 요청을 보냄

        if (request.result != UnityWebRequest.Result.Success) // 요청이 실패하면 오류 메시지를 출력
        {
            Debug.LogError(request.error);
        }
        else // 요청이 성공하면 응답을 처리
        {
            Debug.Log(request.downloadHandler.text);
        }
    }
}
