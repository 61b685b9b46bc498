// Stand-in for the PayBuild billing SDK: billing is not rebuilt, so every payment answers unpaid unless a test says otherwise.
using System;

namespace PayBuild
{
    public class PayBuildPayManage
    {
        public static readonly PayBuildPayManage Instance = new PayBuildPayManage();

        // Set only by a test's own call; null means unpaid. "Success" makes Pay answer a completed payment.
        public static string TestAnswer;

        // Answers at once with TestAnswer, or with a failure when it is not set.
        public void Pay(int payId, Action<string> callback)
        {
            callback(TestAnswer ?? "Fail");
        }
    }
}
