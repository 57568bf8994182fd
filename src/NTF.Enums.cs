using System;

namespace MIROLIX.NTF
{
    /// <summary>
    /// Status indica el estatus del mensaje de correo. Se encuentra en el Enum EmailedStatus.
    /// </summary>
    public enum EmailedStatus
    {
        Pendiente = 0,
        Enviado = 1,
        Error = 9
    }

    public enum ShowedStatus
    {
        NotShowed = 0,
        Showed = 1,
        Error = 9
    }

    public enum ReadedStatus
    {
        NotReaded = 0,
        Readed = 1,
        Error = 9
    }

    public enum DiscardedStatus
    {
        NotDiscarded = 0,
        Discarded = 1,
        Error = 9
    }

    /// <summary>
    /// Values are explicit, so reordering members keeps stored numbers valid.
    /// </summary>
    public enum SendMailProtocol
    {
        POP3 = 0,
        SMTP = 1,
        MSExchange = 2,
        SendGridSMTP = 3,
        SendGridAPI = 4
    }
}
