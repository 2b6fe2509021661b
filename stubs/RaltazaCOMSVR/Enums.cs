// Stand-in for the native engine's COM server (RALTAZA.Advantage.COMSVR.Interop): its enums.
namespace RaltazaCOMSVR
{
    public enum tagSvrDistFileType { SvrDistFileCOM = 0, SvrDistFileScriptlet = 1 }
    public enum tagSvrMultiuserStatus { SvrMultiuserSuccess = 0, SvrMultiuserFailure = 1, SvrMultiuserDenied = 2 }
    public enum tagSvrErrorPriority { SvrSevereError = 0, SvrMessage = 1, SvrWarning = 2, SvrError = 3, SvrSecurity = 4 }
    public enum tagSvrDBLinkType { SvrDBLinkSystem = 0, SvrDBLinkCompany = 1 }
    public enum tagSvrDBLinkFlagsEnum { SvrDBLinkOpenExisting = 0, SvrDBLinkCreateOpenNew = 1 }
    public enum tagSvrFileLocation { SvrFileClient = 0, SvrFileCompany = 1 }
    public enum tagSvrRateTypeEnum { SvrRateTable = 1, SvrRateComposite = 2, SvrRateFloating = 3 }
    public enum tagSvrRateOperatorEnum { SvrRateMultiply = 1, SvrRateDivide = 2 }
    public enum tagSvrDateMatchEnum { SvrDateExact = 1, SvrDateLater = 2, SvrDateEarlier = 3 }
    public enum tagSvrPropertyType { SvrPropArray = 1, SvrPropString = 2 }
    public enum tagSvrViewRecordCreateEnum { SvrNoInsert = 0, SvrInsert = 1, SvrDelayKey = 2 }
    public enum tagSvrSystemAccessEnum { SvrNormal = 0 }
    public enum tagSvrFieldIDType { SvrFieldID = 0, SvrFieldName = 1, SvrFieldIndex = 2 }
}
