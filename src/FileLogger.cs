/*
 * Copies every message that reaches Unity's log event into a text file named with the process id
 * and the current date, under the persistent data folder. Awake sets up the folder and the file
 * name, subscribes LogCallback and starts PeriodicCheck. PeriodicCheck recomputes the name every
 * 60 seconds, so writes after a date change land in a new file. Each write reopens the file in
 * append mode, and OnApplicationQuit appends a final line with the quit time and process id.
 */
using System.Collections;
using UnityEngine;
using System;
using System.IO;
using System.Diagnostics;

public class FileLogger : MonoBehaviour
{
    private string logFilePath;
    private string processId;
    private string logFileName;
    /// <summary>
    /// Seconds between file name refreshes; a date change can be picked up up to this long late.
    /// </summary>
    private float checkInterval = 60f;
    private Coroutine periodicCheckCoroutine;

    private void Awake()
    {

        logFilePath = Path.Combine(Application.persistentDataPath, "MidafenLogs");
        Directory.CreateDirectory(logFilePath);
        UnityEngine.Debug.Log("Log directory: " + logFilePath);

        // Must be set before GetLogFileName runs, since the name is built from logFilePath and
        // processId.
        processId = Process.GetCurrentProcess().Id.ToString();
        logFileName = GetLogFileName();

        Application.logMessageReceived += LogCallback;
        periodicCheckCoroutine = StartCoroutine(PeriodicCheck());
    }

    private void OnDestroy()
    {
        // Unsubscribing keeps the static log event from calling back into a destroyed component.
        Application.logMessageReceived -= LogCallback;
    }

    private void LogCallback(string logString, string stackTrace, LogType type)
    {
        string timestamp = DateTime.Now.ToString("HH:mm:ss");
        string formattedLogString = string.Format("{0} [{1}] {2}", timestamp, type, logString);
        // Only errors and exceptions carry their stack trace into the file.
        if (type == LogType.Error || type == LogType.Exception)
        {
            formattedLogString += "\n" + stackTrace;
        }
        WriteLogToFile(formattedLogString);
    }

    private IEnumerator PeriodicCheck()
    {
        while (true)
        {
            logFileName = GetLogFileName();
            yield return new WaitForSeconds(checkInterval);
        }
    }
    private void WriteLogToFile(string logString)
    {
        try
        {
            // FileShare.ReadWrite lets other programs open the file while it is being written;
            // Append mode creates the file on its first write.
            using (FileStream fs = new FileStream(this.logFileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
            using (StreamWriter writer = new StreamWriter(fs))
            {
                writer.WriteLine(logString);
            }
        }
        catch (Exception e)
        {
            // The callback is detached around this LogError so the write is not tried again.
            Application.logMessageReceived -= LogCallback;
            UnityEngine.Debug.LogError("Failed to write log to file: " + e.Message);
            Application.logMessageReceived += LogCallback;
        }
    }
    private string GetLogFileName()
    {
        string date = DateTime.Now.ToString("yyyy-MM-dd");

        return Path.Combine(logFilePath, "R_ELRAVIK_" + processId + "_Log_" + date + ".txt");
    }
    /// <summary>
    /// Stops the name refresh first, then writes the quit line through WriteLogToFile directly
    /// rather than through the log event.
    /// </summary>
    private void OnApplicationQuit()
    {
        if (periodicCheckCoroutine != null)
        {
            StopCoroutine(periodicCheckCoroutine);
        }

        string timestamp = DateTime.Now.ToString("HH:mm:ss");
        string logMessage = "Application quit - " + timestamp + " - PID: " + processId;

        WriteLogToFile(logMessage);
    }
}
