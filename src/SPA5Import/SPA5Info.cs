using System;
using System.Runtime.InteropServices;

namespace SPA5Import
{
    #region lSystemTime structure
    /// <summary>
    /// Дата/время, используемые в процессе лицензирования.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
    public struct SYSTEMTIME
    {
        /// <summary>
        /// The fields are marshalled in declaration order as 16-bit values, so their order and
        /// widths must match the native date structure. Reordering, inserting or resizing a field
        /// shifts every value after it.
        /// </summary>
        [MarshalAs(UnmanagedType.U2)]
        public ushort Year;
        [MarshalAs(UnmanagedType.U2)]
        public ushort Month;
        [MarshalAs(UnmanagedType.U2)]
        public ushort DayOfWeek;
        [MarshalAs(UnmanagedType.U2)]
        public ushort Day;
        [MarshalAs(UnmanagedType.U2)]
        public ushort Hour;
        [MarshalAs(UnmanagedType.U2)]
        public ushort Minute;
        [MarshalAs(UnmanagedType.U2)]
        public ushort Second;
        [MarshalAs(UnmanagedType.U2)]
        public ushort Milliseconds;

        public void Zero()
        {
            // Every field, DayOfWeek included, is cleared, so a reset value prints as "0/0/0
            // 0:0:0.0".
            Year = Month = DayOfWeek = Day = Hour = Minute = Second = Milliseconds = 0;
        }


        public override string ToString()
        {
            // Day comes before Month, and no field is zero-padded. For example, Hour 9, Minute 7,
            // Second 2 and Milliseconds 40 print as "9:7:2.40".
            return string.Format("{0}/{1}/{2} {3}:{4}:{5}.{6}", Day, Month, Year, Hour, Minute, Second, Milliseconds);
        }

    }
    #endregion

    /// <summary>
    /// Структура для управления процессом лицензирования.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
    public struct SPA5Info
    {
        /// <summary>
        /// Строка серийынго номера ключа.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 42)]
        public string szSerialNumber;

        /// <summary>
        /// Тип ключа, соответствует product variation. Определяется кодированием.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public uint dwProductId;

        /// <summary>
        /// Упорядоченный по важности номер ключа. Чем выше - тем важнее.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public uint dwSerialRank;

        /// <summary>
        /// Версия?
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public byte byVersion;

        /// <summary>
        /// Тип продукта.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public SPA5Mapping.PRODUCTTYPE byProductType;

        /// <summary>
        /// Кол-во пользователей. Если 0 - auto.
        /// </summary>
        [MarshalAs(UnmanagedType.U2)]
        public ushort wUsers;

        /// <summary>
        /// Метод установки (установка с ключом или обновление)
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public SPA5Mapping.INSTALL_MODE byInstallMode;

        /// <summary>
        /// Метод окончания срока действия ключа.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public SPA5Mapping.EXPIRE_MODE byExpireMode;

        /// <summary>
        /// Внутренний параметр. Прибавляется к текущей дате инсталляции. Определяется кодированием.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public byte byExpireValue;

        /// <summary>
        /// Дополнительный параметр конфигурации. Определяется кодированием. Может определять все что угодно.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public uint dwConfigParam;


        /// <summary>
        /// Ключ имеет возможность поддержки версии v5? Не определено.
        /// </summary>
        [MarshalAs(UnmanagedType.U2)]
        public ushort wSNv5Version;

        /// <summary>
        /// Результат дешифрования (ошибка дешифрования).
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public SPA5Mapping.SNV5ERR_CRYPT bySNv5Err;

        /// <summary>
        /// Ошибка дешифрования.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public SPA5Mapping.SNV5ERROR bySNv5ErrEx;

        /// <summary>
        /// Внутренняя, вспомогательная ошибка лицензирования.
        /// Используется как скрытая информация во время процесса лицензирования
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public uint dwSNv5Error;


        /// <summary>
        /// Результат получения ключа?
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public SPA5Mapping.SNV5CHECK bySNv5Get;

        /// <summary>
        /// Внутренняя, вспомогательная ошибка лицензирования.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public SPA5Mapping.SNV5WARNING bySNv5Set;

        /// <summary>
        /// Признак экспирации срока лицензии.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public SPA5Mapping.IS_EXPIRED fIsExpired;

        /// <summary>
        /// Оставшийся срок действия лицензии в календарных датах.
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public SYSTEMTIME stRemainderTime;

        /// <summary>
        /// Оставшийся срок действия лицензии в днях.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public uint dwDaysLeft;

        /// <summary>
        /// Оставшийся "расчетный" срок действия лицензии. Может быть количеством подключений, количеством запусков и т.д.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public uint dwRemainderData;

        /// <summary>
        /// Результат активации? (сетевой).
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public SPA5Mapping.ACTIV_STATUS nAPState;

        /// <summary>
        /// Результат активации? (внутренний).
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public SPA5Mapping.ERRAP dwErrAP;

        /// <summary>
        /// Результат OpenSSL?
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public uint dwAPExchangeSrvErr;

        /// <summary>
        /// Результат OpenSSL?
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public uint dwAPStatusCode;


        /// <summary>
        /// Признак пути проверки. Не определено.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public uint fValidSign;


        /// <summary>
        /// Resets the record to its empty defaults. Several enum fields get named values rather
        /// than a literal zero, so a reset record does not look like a successful check. SPA5Info
        /// is a struct, so calling this on a copy leaves the original untouched.
        /// </summary>
        public void Zero()
        {
            // With ByValTStr, SizeConst = 42 and CharSet.Ansi, the native buffer is 42 bytes
            // including the terminator. At most 41 characters fit, and a longer string is
            // truncated when marshalled.
            szSerialNumber = string.Empty;
            dwProductId = dwSerialRank = 0;
            byVersion = 0;
            // This is the undefined product type, not a real product, so a reset record claims no
            // product.
            byProductType = SPA5Mapping.PRODUCTTYPE.PRODUCTTYPE_UNDEFINED;
            wUsers = 0;
            // The install mode resets to silent, not to a neutral value. Code that tests this
            // field cannot tell a reset record from a silent install by this field alone.
            byInstallMode = SPA5Mapping.INSTALL_MODE.INSTALLMODE_SILENT;
            byExpireMode = SPA5Mapping.EXPIRE_MODE.EXPIRE_NO;
            byExpireValue = 0;
            dwConfigParam = 0;
            wSNv5Version = 0;
            bySNv5Err = SPA5Mapping.SNV5ERR_CRYPT.SNV5ERR_SUCCESS;
            bySNv5ErrEx = SPA5Mapping.SNV5ERROR.SNV5ERROR_SUCCESS;
            dwSNv5Error = 0;
            // The get and set results reset to their invalid values, so a record that the native
            // component never filled is not taken as a valid key.
            bySNv5Get = SPA5Mapping.SNV5CHECK.SNV5CHECK_INVALID;
            bySNv5Set = SPA5Mapping.SNV5WARNING.SNV5WARNING_INVALID;
            // The expiry flag resets to its invalid value rather than to an expired or not-expired
            // answer.
            fIsExpired = SPA5Mapping.IS_EXPIRED.DEMO_INVALID;
            // stRemainderTime is a field, not a property, so Zero runs on the stored value and
            // clears it in place.
            stRemainderTime.Zero();
            dwDaysLeft = 0;
            dwRemainderData = 0;
            dwAPExchangeSrvErr = 0;
            dwAPStatusCode = 0;
            // The default says no server check was made, so network activation is never reported
            // as done on a reset record.
            nAPState = SPA5Mapping.ACTIV_STATUS.ACTIV_STATUS_NO_SERVER_CHECK;
            dwErrAP = SPA5Mapping.ERRAP.ERRAP_NONE;
            fValidSign = 0;
        }

    }
}
