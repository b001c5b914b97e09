namespace SelvaLix.Types
{
	/// <summary>
	/// Results of the printer calls; below OK is a failure. PrintChessboard passes the SDK's own
	/// codes through.
	/// </summary>
	public enum ErrorCode
	{
		ERR_NOT_CHESSFILE = -3,
		ERR_UNSUPPORTED = -2,
		ERR_PRINTER_NOT_FOUND = -1,
		OK = 0,
		NEED_DOWNLOAD = 1,
		NO_ERROR = OK,
		CANCEL = NEED_DOWNLOAD,
		PCU_ERROR_XPRO_MODEL_UNSUPPORTED = ERR_UNSUPPORTED,
		PCU_ERROR_XPRO_MODEL_NOT_FIND = ERR_PRINTER_NOT_FOUND
	}
}
