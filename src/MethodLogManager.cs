/*
 * When the debug log menu is not hidden, records log lines tagged with the caller. Each line is
 * kept in memory and appended to FuncLog.txt under persistentDataPath by a task on
 * UnityThreadHelper's distributor. Start deletes any earlier file, so each run begins empty. Start
 * also sets the path that AddLog, AppendFile and SendEmail depend on. SendEmail mails that file as
 * an attachment over SMTP. Awake publishes the static Instance, which is null until then.
 */
using UnityEngine;
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Diagnostics;
using UnityThreading;

using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

public class MethodLogManager : MonoBehaviour
{
    //클래스 선언 및 초기화
    public ActionThread m_GameThread;
    List<string> m_lstLogData = new List<string>();

    string m_strPath;
    readonly object m_FileLock = new object();
    //Enter Method
    void Start()
    {
        if (AssetBundleManager.Instance != null && AssetBundleManager.Instance.HideLogMenuForDebug == false)
        {
            m_strPath = Application.persistentDataPath + "/FuncLog.txt";
            if (File.Exists(m_strPath))
            {
                File.Delete(m_strPath);
            }

            m_GameThread = UnityThreadHelper.CreateThread(() =>
            {
            }
            );
        }
    }


    //필요시 함수 호출
    public void AddLog(string strMsg)
    {
        if (AssetBundleManager.Instance.HideLogMenuForDebug == false)
        {
            string strLog;
            // The line holds the calling method name, its declaring type, the message and the
            // local time, separated by tabs.
            StackTraceInfo calledMethod = new StackTraceInfo(out strLog, strMsg);

            // The in-memory copy is what WirteFileAllLog writes out.
            m_lstLogData.Add(strLog);

            UnityThreadHelper.TaskDistributor.Dispatch(() =>
            {
                AppendFile(strLog);
            });
        }
    }

    static Action mg;

    public struct StackTraceInfo
    {
        public StackTraceInfo(out string strLog, string strMsg)
        {
            StackTrace stackTrace = new StackTrace();
            // Frame 0 is this constructor, frame 1 is AddLog, so frame 2 is the code that called
            // AddLog.
            StackFrame stackFrame = stackTrace.GetFrame(2);

            strLog = stackFrame.GetMethod().Name + "\t" + stackFrame.GetMethod().DeclaringType.FullName + "\t" + strMsg + "\t" + DateTime.Now.ToString();    
        }
    }

    public void AppendFile(string strLog)
    {
        // Appends may run on worker threads, so the lock stops two writers from opening the file
        // at once.
        lock (m_FileLock)
        {
        // The file is reopened in append mode and closed for every line, so it holds each entry
        // written so far.
        StreamWriter writer = new StreamWriter(m_strPath, true);
        writer.WriteLine(strLog);
        writer.Flush();
        writer.Close();
        }
    }

    private void WirteFileAllLog(string strFileName)
    {
        string strFilePath = Application.persistentDataPath + "/" + strFileName;

        // Without the append flag, this replaces any existing file of that name with the full
        // in-memory list.
        StreamWriter writer = new StreamWriter(strFilePath);
        for (int i = 0; i < m_lstLogData.Count; ++i)
        {
            writer.WriteLine(m_lstLogData[i]);
        }
        writer.Flush();
        writer.Close();
    }

    public void SendEmail()
    {
        if (AssetBundleManager.Instance.HideLogMenuForDebug == false)
        {
        UnityEngine.Debug.LogError("SendEmail");
        string strSubject = "Error Report!";
        string strBody = "Error Report";

        // The SMTP send blocks, so it runs as a dispatched task rather than inside the calling
        // frame.
        UnityThreadHelper.TaskDistributor.Dispatch(() =>
        {
            using (MailMessage mail = new MailMessage())
            {
            mail.From = new MailAddress("devteam@studio.example", "DogFight");
            mail.To.Add("devteam@studio.example");
            mail.Subject = strSubject;
            mail.Body = strBody;

            // The attachment is the file path set in Start.
            Attachment attachment = new Attachment(m_strPath);
            mail.Attachments.Add(attachment);

            SmtpClient smtpClient = new SmtpClient("smtp.gmail.com", 587);
            smtpClient.EnableSsl = true;
            smtpClient.UseDefaultCredentials = false;
            smtpClient.Credentials = new NetworkCredential("YOUR_SMTP_USER", "YOUR_SMTP_PASSWORD");

            smtpClient.Send(mail);
            }
        });
        }
    }

    //Singleton 선언
    private static MethodLogManager StaticInstance = null;
    public static MethodLogManager Instance
    {
        get{ return StaticInstance; }
    }

    void Awake()
    {
        // The most recent Awake wins if more than one instance exists.
        StaticInstance = this;
    }
}
