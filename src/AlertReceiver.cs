/*
 * Holds one alert recipient's name, mail address, send type and user id as plain settable strings.
 */
namespace MIROLIX.NTF
{
    public class AlertReceiver
    {
        public string ReceiverName { get; set; }
        public string ReceiverMailAddress { get; set; }
        public string ReceiverSendType { get; set; }

        public string ReceiverIdUser { get; set; }
    }
}
