/*
 * Formats numbers as short strings. Values under 10000, negatives included, print in full. Larger
 * ones become thousands, millions or billions, with trailing zeros and a bare decimal point
 * removed.
 */
using System.Collections.Generic;

public static class MyExtension {
    public static string ToString2(this long val) {
        if (val < 10000) {
            return val.ToString();
        }
        string temp = string.Empty;
        string b = string.Empty;
        long a = 0;
        long m = 0;
        float n = 0;
        if (val / 1000000000 > 0) {
            a = val / 1000000000;
        }
        if (val / 1000000 > 0) {
            // Millions are taken modulo 1000, so for billion values m keeps only the millions.
            m = (val / (1000000)) % 1000;
        }
        if (val / 1000 > 0) {
            n = ((float)val / 1000f) % 1000f;
        }
        if (a != 0) {
            // For 1,500,000,000 this builds 1.500000 with a = 1, m = 500 and n = 0, which the
            // trimming below cuts to 1.5B.
            temp = a.ToString() + '.' + m.ToString("000") + ((int)n).ToString("000");
            b = "B";
        }
        else if (m != 0) {
            // The whole thousands, zero-padded: 1,050,000 gives 1.050, trimmed to 1.05.
            temp = m.ToString() + '.' + ((int)n).ToString("000");
            b = "M";
        }
        else if (n != 0) {
            // For 25,000, n is 25 and the result is 25K. The suffix is appended here, so the
            // trimming below stops at the K.
            temp = n.ToString() + 'K';
        }
        // 去除小数点后非0以外的文字
        List<char> m_list = new List<char>();
        char[] mch = temp.ToCharArray();
        // Trailing zeros and the decimal point are marked with x from the end, and the copy below
        // stops at the first x, so 2,000,000 gives 2.000, which becomes 2M.
        for (int i = mch.Length - 1; i >= 0; i--) {
            if (mch[i] == '.') {
                mch[i] = 'x';
                break;
            }
            else if (mch[i] == '0') {
                mch[i] = 'x';
            }
            else {
                break;
            }
        }
        for (int i = 0; i < mch.Length; i++) {
            if (mch[i] != 'x') {
                m_list.Add(mch[i]);
            }
            else {
                break;
            }
        }
        char[] myM = new char[m_list.Count];
        for (int i = 0; i < m_list.Count; i++) {
            myM[i] = m_list[i];
        }
        temp = new string(myM) + b;
        return temp;
    }

    public static string ToString2(this int val) {
        return ((long)val).ToString2();
    }

}
