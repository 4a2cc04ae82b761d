/*
 * Writes each attachment of a channel message as a file in a configured output directory. The file
 * name comes from the attachment, from a generated sequential name, or from the recipient URI.
 * Initialize must run first: it opens the directory and caches the names of the files already in
 * it in _fileHash, and later name checks look there before searching the directory. For each
 * attachment SendMessage asks CheckOpenStream for a stream, and that method applies the configured
 * rule for names that are already taken. Every path is resolved and checked to lie inside the
 * output directory before it is opened.
 */
using System;
using System.IO;
using System.Collections;

using ixneVio.Api;
using ixneVio.Data;
using ixneVio.BaseLib;

namespace ixneVio.ClassLib.Channels
{
  /// <summary>
  /// Summary description for HarddiskChannelSender.
  /// </summary>
  public class HarddiskChannelSender : IChannelSender
  {
    private HarddiskSendChannel _channelConfig;
    /// <summary>
    /// Maps short file names to FileInfo for the files found at Initialize and for every file this
    /// instance has created since. Entries are never removed, and its Count seeds
    /// GetSequentialFileName.
    /// </summary>
    private Hashtable _fileHash;
    private DirectoryInfo _DInfo;
    #region contruction and baseclass overrides

    public HarddiskChannelSender()
    {
    }

    /// <summary>
    /// Throws when the output directory does not exist, before LoadFiles caches the directory's
    /// current files.
    /// </summary>
    public void Initialize(IChannel channelConfig)
    {
      _channelConfig = channelConfig as HarddiskSendChannel;
      _DInfo = new DirectoryInfo(_channelConfig.OutputPath);
      if(_DInfo == null || !_DInfo.Exists)
      {
        throw new Exception("Directory " + _channelConfig.OutputPath + " cannot be opened");
      }
      LoadFiles();
    }
    #endregion
    #region IChannelSender implementation
    /// <summary>
    /// Attachments are written in order, and the first exception ends the loop. It is turned into
    /// ErrorCode 4711 with the exception text, so the caller gets a failed state instead of an
    /// exception. Files already written for earlier attachments stay on disk.
    /// </summary>
    public IChannelMessageStateInfo SendMessage(IChannelMessage message)
    {
      SimpleChannelStateInfo stateInfo = new SimpleChannelStateInfo();
      stateInfo.Message = message;
      try
      {
        Stream outStream;
        foreach(IChannelAttachment attachment in message.Attachments)
        {
          outStream = CheckOpenStream(attachment,message.Recipient);
          // Null comes back when the collision rule is Fail, when UseHarddiskAddress has no
          // recipient, or when no collision rule matches.
          if(outStream == null)
          {
            throw new Exception("cannot open stream");
          }
          // Minimize risk of archiving incomplete files using Write-through flagging
          FileTools.WriteThrough(attachment.Content,outStream);

          outStream.Close();
          outStream = null;
        }
      }
      catch(Exception ex)
      {
        stateInfo.ErrorCode = 4711;
        stateInfo.ErrorText = ex.Message;
      }
      return stateInfo;
    }
    #endregion
    #region IChannel Implementation
    public IChannel ChannelConfig
    {
      get{return _channelConfig;}
    }
    #endregion
    #region Private helper-methods for IChannelSender Implementation
    /// <summary>
    /// Returns the cached entry if there is one. Otherwise the name is used as a GetFiles search
    /// pattern in the output directory and the first match is returned, or null when nothing
    /// matches.
    /// </summary>
    private FileInfo CheckFileExistance(string fileName)
    {
      // quick check, in case that it was the file that I just saved
      FileInfo fInfo = _fileHash[fileName] as FileInfo;
      if(fInfo != null)
      {
        return fInfo;
      }

      // slower on-demand check for existance of an external file:
      FileInfo[] fileInfos = _DInfo.GetFiles(fileName);
      if(fileInfos == null || fileInfos.Length == 0)
      {
        return null;
      }
      return fileInfos[0];
    }
    /// <summary>
    /// A free name is created at once. A taken name falls through to the FileExistsHandling switch,
    /// carrying fileName and the existing file's fInfo. GenerateSequentialFileName never reaches
    /// the switch.
    /// </summary>
    private Stream CheckOpenStream(IChannelAttachment attachment,IChannelAddress recipient)
    {
      string fileName = null, actualFileName = null;
      FileInfo fInfo = null;
      if(_channelConfig.FileNameHandling == HarddiskFileNameHandling.UseOriginalFileName)
      {
        fileName = attachment.FileName;
        // Unnamed attachments all share one fixed default name, so from the second one on they go
        // through the collision rule.
        if(fileName == null || fileName == string.Empty)
        {
          fileName = "NoOriginalFilename.dat";
        }
        fInfo = CheckFileExistance(fileName);
        if(fInfo == null)
        {
          return ReturnNewFile(fileName);
        }
      }
      else if(_channelConfig.FileNameHandling == HarddiskFileNameHandling.GenerateSequentialFileName)
      {
        return ReturnNewFile(GetSequentialFileName());
      }
      else if(_channelConfig.FileNameHandling == HarddiskFileNameHandling.UseHarddiskAddress)
      {
        if(recipient == null)
        {
          return null;
        }
        fileName = recipient.Uri;
        fInfo = CheckFileExistance(fileName);
        if(fInfo == null)
        {
          return ReturnNewFile(fileName);
        }
      }
      // Fail yields null, so SendMessage records an error. The two Rename variants derive a free
      // name from the taken one. Override truncates the existing file and Append writes to its
      // end. RenameSequential drops the name and uses a generated one.
      switch(_channelConfig.FileExistsHandling)
      {
        case HarddiskFileExistsHandling.Fail :
          return null;
        case HarddiskFileExistsHandling.RenameSequentialPart :
          actualFileName = SequentializeFileName(fileName);
          return ReturnNewFile(actualFileName);
        case HarddiskFileExistsHandling.RenameSeqTimeStamp :
          actualFileName = SequentializeFileNameWithTimeStamp(fileName);
          return ReturnNewFile(actualFileName);
        case HarddiskFileExistsHandling.Override :
          return new System.IO.FileStream(GetPathInsideOutputDirectory(fInfo.FullName),FileMode.Create,
                                          FileAccess.Write,FileShare.None);
        case HarddiskFileExistsHandling.Append :
          return new System.IO.FileStream(GetPathInsideOutputDirectory(fInfo.FullName),FileMode.Append,
                                          FileAccess.Write,FileShare.None);
        case HarddiskFileExistsHandling.RenameSequential :
          return ReturnNewFile(GetSequentialFileName());
      }
      return null;
    }
    /// <summary>
    /// The short name is cached before the file is opened, so later checks in this run find it
    /// without a directory search. FileMode.CreateNew throws, rather than overwrites, if the file
    /// already exists on disk.
    /// </summary>
    private Stream ReturnNewFile(string fileName)
    {
      FileInfo fInfo = new FileInfo(GetPathInsideOutputDirectory(fileName));
      // always Put the => short <= filename into the 
      // _fileHash!!!
      _fileHash[fileName] = fInfo;
      return new System.IO.FileStream(fInfo.FullName,FileMode.CreateNew,
                                      FileAccess.Write,FileShare.None);
    }
    /// <summary>
    /// Example: with directory C:\out and the name ..\x.dat, the full path is C:\x.dat, which does
    /// not start with C:\out\, so it throws. The added trailing separator stops a sibling such as
    /// C:\outside from passing the prefix test.
    /// </summary>
    private string GetPathInsideOutputDirectory(string fileName)
    {
      string basePath = Path.GetFullPath(_DInfo.FullName);
      if(!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
      {
        basePath += Path.DirectorySeparatorChar;
      }
      string fullPath = Path.GetFullPath(Path.Combine(basePath,fileName));
      if(!fullPath.StartsWith(basePath,StringComparison.OrdinalIgnoreCase))
      {
        throw new Exception("File " + fileName + " is not inside directory " + _DInfo.FullName);
      }
      return fullPath;
    }
    /// <summary>
    /// Appends an increasing counter to the base name until neither the cache nor the directory has
    /// that name. For example, report.xml becomes report1.xml, or report2.xml if report1.xml
    /// exists. Any directory part of fileName is dropped.
    /// </summary>
    private string SequentializeFileName(string fileName)
    {
      int i = 0;
      bool hasExtension = Path.HasExtension(fileName);
      string fileExtension = string.Empty;
      if(hasExtension)
      {
        fileExtension = Path.GetExtension(fileName);
      }
      string baseName = Path.GetFileNameWithoutExtension(fileName);
      string newFileName = null;
      do
      {
        i++;
        newFileName = baseName + i.ToString();
        if(hasExtension)
        {
          newFileName += fileExtension;
        }
      }while(CheckFileExistance(newFileName) != null);
      
      return newFileName;
    }
    /// <summary>
    /// Inserts the current local time, down to milliseconds, into the name. If that name is also
    /// taken, a counter is added on top.
    /// </summary>
    private string SequentializeFileNameWithTimeStamp(string fileName)
    {
      string newFileName = FileTools.FileNameInsert(fileName,DateTime.Now.ToString("yyyyMMddHHmmssfff"));
      if(CheckFileExistance(newFileName) == null)
      {
        return newFileName;
      }
      else
      {
        return SequentializeFileName(newFileName);
      }
    }
    /// <summary>
    /// Numbering starts from the count of cached names plus one. A taken result gets a counter
    /// through SequentializeFileName.
    /// </summary>
    private string GetSequentialFileName()
    {
      string fileName = string.Format("M{0:7}.dat",_fileHash.Count+1);
      if(CheckFileExistance(fileName) == null)
      {
        return fileName;
      }
      else
      {
        return SequentializeFileName(fileName);
      }
    }
    /// <summary>
    /// Only files directly in the output directory are cached, not those in subdirectories.
    /// </summary>
    private void LoadFiles()
    {
      // create an empty hashtable:
      _fileHash = new Hashtable();
      // load all the files:
      FileInfo[] fileInfos = _DInfo.GetFiles();
      foreach(FileInfo fInfo in fileInfos)
      {
        _fileHash[fInfo.Name] = fInfo;
      }
    }
    #endregion
  }
}
