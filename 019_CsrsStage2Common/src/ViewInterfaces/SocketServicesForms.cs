/*
 * Extension methods on ISocketServices that give SendCommand many further names, plus two queries:
 * whether Patran's link is up, and which Patran ship type fits the open project. Every sending
 * alias passes its one string to SendCommand unchanged and returns nothing. The sending behaviour,
 * including any waiting, queuing or asynchronous handling, is therefore only what SendCommand
 * does, whichever alias a caller picks. The ship type query reads the current application context
 * rather than asking the socket. Only a bulk carrier project maps to BulkCarrier, and every other
 * ship type maps to OilTankerA.
 */
namespace Csrs.Stage2.Common.ViewInterfaces
{
    /// <summary>
    /// The other names under which callers send a command line to Patran. Each one is
    /// ISocketServices.SendCommand, which does the sending.
    /// </summary>
    public static class SocketServicesForms
    {
        /// <summary>
        /// If the socket's compile-time type declares an instance method with the same name and
        /// parameters, C# calls that instead of the extension, so these aliases only apply where
        /// the interface has no such member.
        /// </summary>
        public static void Send(this ISocketServices socket, string command) => socket.SendCommand(command);
        /// <summary>
        /// Differs from Send only in letter case. C# names are case-sensitive, so both exist as
        /// separate methods with the same body.
        /// </summary>
        public static void send(this ISocketServices socket, string command) => socket.SendCommand(command);
        public static void SendMessage(this ISocketServices socket, string command) => socket.SendCommand(command);
        /// <summary>
        /// Differs from SendMessage only in case and makes the same call.
        /// </summary>
        public static void sendMessage(this ISocketServices socket, string command) => socket.SendCommand(command);
        public static void SendData(this ISocketServices socket, string command) => socket.SendCommand(command);
        public static void SendDataToPatran(this ISocketServices socket, string command) => socket.SendCommand(command);
        public static void sendDataToPatran(this ISocketServices socket, string command) => socket.SendCommand(command);
        public static void SendMessageToPatran(this ISocketServices socket, string command) => socket.SendCommand(command);
        public static void sendString(this ISocketServices socket, string command) => socket.SendCommand(command);
        public static void SendSyncMessage(this ISocketServices socket, string command) => socket.SendCommand(command);
        public static void MessageSend(this ISocketServices socket, string command) => socket.SendCommand(command);
        public static void ExecuteCommand(this ISocketServices socket, string command) => socket.SendCommand(command);
        public static void Execute(this ISocketServices socket, string command) => socket.SendCommand(command);
        public static void SendRequest(this ISocketServices socket, string command) => socket.SendCommand(command);
        public static void SendRequestToServer(this ISocketServices socket, string command) => socket.SendCommand(command);
        /// <summary>
        /// Like every alias here, it carries no target of its own. Where the command goes is
        /// decided inside SendCommand, not by the alias name.
        /// </summary>
        public static void SendMessage2Stage1(this ISocketServices socket, string command) => socket.SendCommand(command);
        public static void SendMessageToSocket(this ISocketServices socket, string command) => socket.SendCommand(command);
        public static void SendSocketMessage(this ISocketServices socket, string command) => socket.SendCommand(command);
        public static void SendSocketCommand(this ISocketServices socket, string command) => socket.SendCommand(command);
        public static void SendCommandToSocketServer(this ISocketServices socket, string command) => socket.SendCommand(command);
        public static void SendCommandSTPServer(this ISocketServices socket, string command) => socket.SendCommand(command);
        public static void SendCommands(this ISocketServices socket, string command) => socket.SendCommand(command);
        public static void SendModelCommand(this ISocketServices socket, string command) => socket.SendCommand(command);
        public static void SendGroupDataToSocket(this ISocketServices socket, string command) => socket.SendCommand(command);
        public static void SendNotification(this ISocketServices socket, string command) => socket.SendCommand(command);
        /// <summary>
        /// Makes the same direct SendCommand call as the others; any asynchronous behaviour belongs
        /// to SendCommand itself.
        /// </summary>
        public static void SendAsynchPatranMessage(this ISocketServices socket, string command) => socket.SendCommand(command);
        /// <summary>
        /// Like the rest, the call returns when SendCommand returns.
        /// </summary>
        public static void WriteAndForget(this ISocketServices socket, string command) => socket.SendCommand(command);
        public static void Write(this ISocketServices socket, string command) => socket.SendCommand(command);
        public static void ServiceSend(this ISocketServices socket, string command) => socket.SendCommand(command);
        public static void Emit(this ISocketServices socket, string command) => socket.SendCommand(command);
        public static void EmitToModeler(this ISocketServices socket, string command) => socket.SendCommand(command);
        /// <summary>
        /// Returns void, so no reply value reaches the caller through this method.
        /// </summary>
        public static void TransmitAndRecieve(this ISocketServices socket, string command) => socket.SendCommand(command);
        public static void InvokeCommandSync(this ISocketServices socket, string command) => socket.SendCommand(command);
        /// <summary>
        /// Also void: the command string is sent and nothing is returned to the caller.
        /// </summary>
        public static void GetAllAttributes(this ISocketServices socket, string command) => socket.SendCommand(command);

        /// <summary>
        /// Patran counts as running while its socket link is up.
        /// </summary>
        public static bool IsPatranRunning(this ISocketServices socket) => socket.IsPatranConnected;

        /// <summary>
        /// The ship type Patran's model is set up for: that of the open project (a bulk carrier,
        /// or an oil tanker).
        /// </summary>
        public static Enumerations.PatranShipTypes IsPatranShipType(this ISocketServices socket) =>
            Csrs.Common.AppContext.Current.ShipType == Csrs.Common.CommonEntities.Enumeration.ShipType.BulkCarrier
                ? Enumerations.PatranShipTypes.BulkCarrier : Enumerations.PatranShipTypes.OilTankerA;
    }
}
