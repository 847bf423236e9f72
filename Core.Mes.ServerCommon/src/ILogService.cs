/*
 * Contract for recording one user event with timestamp, user, host, control, form and remark
 * fields.
 */
using System;

namespace Core.Mes.ServerCommon
{
    public interface ILogService
    {

        void WriteLog(DateTime dt, string vLoginID, string vUserName, string vUSERHOSTNAME, string vUSERIPADRESS,
            string vOPerateType, string vControlTYPE, string vOPERATEOBJECT, string vFormName, string vClassName, string vREMARK);

    }
}
