/*
 * Registers one receipt through Communication against the port named by the first argument: it
 * opens the unit, then calls RegisterPos, StartReceipt and SendReceipt in turn, stops at the first
 * call not returning RC_SUCCESS, and prints the control code when all three succeed.
 */
using System;

using CleanCash.Api;
using CleanCash.Api.Interfaces;

namespace ReceiptExample
{
    /// <summary>
    /// Registers one receipt as a POS program does: ReceiptExample "/dev/ttyUSB0:9600,N".
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            // With no argument the example uses "COM1:9600,N".
            string connectionString = args.Length > 0 ? args[0] : "COM1:9600,N";
            Communication unit = new Communication();
            try
            {
                if (!Succeeded(unit, "Open", unit.Open(connectionString)))
                    return 1;

                // The && chain skips the remaining calls after the first failure, which Succeeded
                // has already reported.
                bool ok = Succeeded(unit, "RegisterPos", unit.RegisterPos("5561234567", "POS1"))
                    && Succeeded(unit, "StartReceipt", unit.StartReceipt())
                    && Succeeded(unit, "SendReceipt", unit.SendReceipt(DateTime.Now.ToString("yyyyMMddHHmm"), "1",
                        CommunicationReceipt.RECEIPT_NORMAL, "125,00", "0,00",
                        "25,00;25,00", "0,00;0,00", "0,00;0,00", "0,00;0,00"));
                if (ok)
                    Console.WriteLine("Control code: " + unit.LastControlCode);

                // Close is reached only after a successful Open; the finally block disposes the
                // unit on every path, the early return and exceptions included.
                unit.Close();
                return ok ? 0 : 1;
            }
            finally
            {
                unit.Dispose();
            }
        }

        static bool Succeeded(Communication unit, string call, CommunicationResult result)
        {
            if (result == CommunicationResult.RC_SUCCESS)
                return true;
            Console.WriteLine("{0} failed: LastError {1}, LastExtendedError {2}", call, unit.LastError, unit.LastExtendedError);
            return false;
        }
    }
}
