/*
 * Does signed integer arithmetic of any length on decimal strings held in StringBuilders. Every
 * operation starts with SetOperand, which parses both inputs into digit arrays and sign flags kept
 * in fields. Digits are built in the shared result list, and GetResult turns them back into text.
 * Addition and Subtraction send mixed-sign cases to each other and to SubtractionForAdd.
 * Multiplication sums shifted digit products through Addition, and Division does long division on
 * top of all three. Each nested call overwrites the shared fields, so callers copy the sign flags
 * into locals first.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class BigNumCalculate{
    /// <summary>
    /// Set to true by every caught exception and by a zero divisor; nothing in this class sets it
    /// back to false, so it stays true for later calls.
    /// </summary>
    public bool tag_error = false;

    /// <summary>
    /// Set by PutListByString for pID 1 (p2_minus for pID 2) and cleared only by SetOperand.
    /// </summary>
    bool p1_minus = false;
    bool p2_minus = false;
    int[] operand1;     //操作数1
    int[] operand2;     //操作数2
    /// <summary>
    /// Filled with Insert(0, …), so it reads most significant first while digits are produced from
    /// the units place.
    /// </summary>
    IList<int> result;//存储执行操作返回的结果

    /// <summary>
    /// 加法
    /// </summary>
    public StringBuilder Addition(StringBuilder a, StringBuilder b){
        SetOperand(a, b);
        if ((p1_minus && !p2_minus) || (!p1_minus && p2_minus)){            //其中一个有负号
            return SubtractionForAdd(a, b);
        } else{
            try{
                // Units at index 0 line up place values for operands of different lengths; a
                // missing place reads as 0.
                Reverse();//反序
                int maxLength = operand1.Length > operand2.Length ? operand1.Length : operand2.Length;
                int num1 = 0;
                int num2 = 0;
                int carry = 0;//进位标志  
                for (int i = 0; i < maxLength; i++){
                    num1 = i >= operand1.Length ? 0 : operand1[i];
                    num2 = i >= operand2.Length ? 0 : operand2[i];
                    // Example 95 + 7: reversed [5,9] and [7]; 5+7=12 gives 2 carry 1, 9+0+1=10
                    // gives 0 carry 1, and the final carry makes 102.
                    int r = num1 + num2 + carry;
                    if (r < 10){
                        result.Insert(0, r);
                        carry = 0;
                    } else{
                        result.Insert(0, r % 10);
                        carry = r / 10;
                    }
                    if (i == maxLength - 1 && carry > 0){
                        result.Insert(0, carry);
                    }
                }
            } catch{
                Debug.Log("大数加法出现异常");
                // Resetting empties result, so a failed sum comes back as empty text, or just '-'
                // when both inputs were negative.
                SetOperand(a, b);
                tag_error = true;
            }
            StringBuilder sum = GetResult();
            // Both negative: the magnitudes were added above, so the sign goes back on unless the
            // sum is zero.
            if (p1_minus && p2_minus && sum.ToString() != "0"){
                sum.Insert(0, '-');
            }
            return sum;
        }
    }


    /// <summary>
    /// 加法功能,针对很多个加数要相加的情况
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public StringBuilder AdditionMul(List<StringBuilder> list){
        // The running total starts at "0", so an empty list yields "0"; tag_error below may also
        // reflect earlier calls, since it is never cleared.
        StringBuilder result = new StringBuilder("0");
        for (int i = 0; i < list.Count; i++){
            result = Addition(result, list[i]);
        }
        if (this.tag_error){
            Debug.Log("大数加法(多个加数相加)出现异常");
        }
        return result;
    }

    /// <summary>
    /// Adds two numbers of opposite sign by subtracting the smaller magnitude from the larger and
    /// giving the result that operand's sign.
    /// </summary>
    public StringBuilder SubtractionForAdd(StringBuilder a, StringBuilder b){
        SetOperand(a, b);
        bool minus = false;
        try{
            Reverse();//反序
            // IsAsc is true when |a| < |b|, and then the operands swap so ro1 holds the larger
            // magnitude.
            minus = IsAsc(a, b);
            int[] ro1 = minus ? operand2 : operand1;
            int[] ro2 = minus ? operand1 : operand2;

            // Equal magnitudes give all zeros, and GetResult writes no '-' before a zero.
            if (minus){
                minus = p2_minus;
            } else if (!minus){
                minus = p1_minus;
            }

            int maxLength = ro1.Length > ro2.Length ? ro1.Length : ro2.Length;
            int num1 = 0;
            int num2 = 0;
            int borrow = 0;//借位标志  
            for (int i = 0; i < maxLength; i++){
                num1 = i >= ro1.Length ? 0 : ro1[i];
                num2 = i >= ro2.Length ? 0 : ro2[i];
                // Example -102 + 7: ro1=[2,0,1], ro2=[7]; 2-7 gives 5 borrow 1, 0-0-1 gives 9
                // borrow 1, 1-0-1 gives 0, so [0,9,5] trims to 95 and prints -95.
                int r = num1 - num2 - borrow;
                if (r >= 0){
                    result.Insert(0, r);
                    borrow = 0;
                } else{
                    result.Insert(0, r + 10);
                    borrow = 1;
                }
            }
            //最后去掉无效零  
            for (int i = 0; i < maxLength; i++){
                // Keeps one digit so that zero still prints as 0.
                if (result[0] == 0 && result.Count != 1){
                    result.RemoveAt(0);
                } else break;
            }
        } catch{
            Debug.Log("大数专被加法调用的减法出现异常");
            SetOperand(a, b);
            tag_error = true;
        }
        return GetResult(minus);
    }


    /// <summary>
    /// 减法
    /// </summary>
    public StringBuilder Subtraction(StringBuilder a, StringBuilder b){
        SetOperand(a, b);
        string subtrahend = b.ToString();
        StringBuilder negatedB = null;
        if (p2_minus){
            negatedB = new StringBuilder(subtrahend.Remove(0, 1));
            return Addition(a, negatedB);
        } else if (p1_minus && !p2_minus){
            if (subtrahend == "0"){
                negatedB = new StringBuilder(subtrahend);
            } else{
                negatedB = new StringBuilder(subtrahend.Insert(0, "-"));
            }
            return Addition(a, negatedB);
        } else{
            bool minus = false;
            try{
                Reverse();
                // When a < b the operands swap and the result is negative, e.g. 5 - 12: [2,1]
                // minus [5] gives 7 borrow 1, then 0, so [0,7] trims to -7.
                minus = IsAsc(a, b);
                int[] ro1 = minus ? operand2 : operand1;
                int[] ro2 = minus ? operand1 : operand2;

                int maxLength = ro1.Length > ro2.Length ? ro1.Length : ro2.Length;
                int num1 = 0;
                int num2 = 0;
                int borrow = 0;//借位标志  
                for (int i = 0; i < maxLength; i++){
                    num1 = i >= ro1.Length ? 0 : ro1[i];
                    num2 = i >= ro2.Length ? 0 : ro2[i];
                    int r = num1 - num2 - borrow;
                    if (r >= 0){
                        result.Insert(0, r);
                        borrow = 0;
                    } else{
                        result.Insert(0, r + 10);
                        borrow = 1;
                    }
                }
                //最后去掉无效零  
                for (int i = 0; i < maxLength; i++){
                    if (result[0] == 0 && result.Count != 1){
                        result.RemoveAt(0);
                    } else break;
                }
            } catch{
                Debug.Log("大数减法出现异常");
                SetOperand(a, b);
                tag_error = true;
            }
            return GetResult(minus);
        }

    }

    /// <summary>
    /// 乘法
    /// </summary>
    public StringBuilder Multiplication(StringBuilder a, StringBuilder b){
        SetOperand(a, b);

        // Saved now because each Addition below calls SetOperand, which resets the sign fields and
        // the result list.
        bool aminus = p1_minus;
        bool bminus = p2_minus;

        StringBuilder result = new StringBuilder("0");
        try{
            int[] ro1 = operand1; ;
            int[] ro2 = operand2;
            // Digits are not reversed here, so ro1[i] has place value ro1.Length-i-1; each product
            // is shifted by both places, e.g. 12 × 3 adds 30 and 6.
            for (int i = 0; i < ro1.Length; i++){
                for (int j = 0; j < ro2.Length; j++){
                    string tempStr = (ro1[i] * ro2[j]).ToString();
                    for (int k = 0; k < ro1.Length - i - 1 + (ro2.Length - j - 1); k++){
                        // A zero product stays "0", because Addition keeps leading zeros such as
                        // "00".
                        if (tempStr != "0"){
                            tempStr += "0";
                        }
                    }
                    result = Addition(result, new StringBuilder(tempStr));
                }
            }
        } catch{
            Debug.Log("大数乘法出现异常");
            SetOperand(a, b);
            tag_error = true;
        }

        // Every added term was non-negative, so the sign is applied only here, and never to zero.
        if (result.ToString() != "0"){
            if (aminus != bminus){
                result.Insert(0, '-');
            }
        }

        return result;
    }
    /// <summary>
    /// 除法
    /// </summary>
    public StringBuilder Division(StringBuilder a, StringBuilder b){
        SetOperand(a, b);
        bool aminus = p1_minus;
        bool bminus = p2_minus;

        string divid = a.ToString();
        string divisor = b.ToString();
        StringBuilder divid_sb = new StringBuilder(divid);
        StringBuilder divisor_sb = new StringBuilder(divisor);
        // Signs are removed from copies and put back on the quotient at the end; clearSB then
        // strips leading zeros so that length comparisons work.
        if (divid_sb[0] == '-'){
            divid_sb.Remove(0, 1);
        }
        if (divisor_sb[0] == '-'){
            divisor_sb.Remove(0, 1);
        }

        StringBuilder result = new StringBuilder();
        try{
            divid_sb = clearSB(divid_sb);
            divisor_sb = clearSB(divisor_sb);
            // A zero divisor returns a message string instead of a number and skips the sign step.
            if (divisor_sb.ToString() == "0"){
                Debug.Log("大数除数不能为0");
                tag_error = true;
                return new StringBuilder("除数不能为0");
            }

            if (IsAsc(divid_sb, divisor_sb)){
                result.Append("0");
            } else{
                StringBuilder remainder = new StringBuilder("0");
                // One quotient digit per position: the first window is the dividend's top
                // divisor-length digits, and each later step brings one digit down onto remainder
                // × 10. Example 100 / 12: 10 gives 0 rem 10, then 100 gives 8 rem 4, so "08"
                // becomes 8.
                for (int i = 0; i <= divid_sb.Length - divisor_sb.Length; i++){
                    StringBuilder window = new StringBuilder();
                    if (i == 0){
                        window.Append(divid_sb.ToString().Substring(i, divisor_sb.Length));
                    } else{
                        window.Append(divid_sb.ToString().Substring(i + divisor_sb.Length - 1, 1));
                    }
                    window = Addition(clearSB(Multiplication(remainder, new StringBuilder("10"))), clearSB(window));
                    // Picks the largest j whose product with the divisor does not exceed the
                    // window; j = 0 always fits, so each pass appends one digit.
                    for (int j = 9; j >= 0; j--){
                        StringBuilder product = Multiplication(divisor_sb, new StringBuilder(j.ToString()));
                        if (IsAsc(clearSB(window), clearSB(product)) == false){
                            result.Append(j.ToString());
                            remainder = clearSB(Subtraction(window, clearSB(product)));
                            break;
                        }
                    }
                }
            }
        } catch{
            Debug.Log("大数除法出现异常");
            SetOperand(a, b);
            tag_error = true;
        }
        // Removes a leading 0 left by the first step; the remainder is dropped, so the quotient is
        // truncated toward zero.
        StringBuilder quotient = clearSB(result);
        if (quotient.ToString() != "0"){
            if (aminus != bminus){
                quotient.Insert(0, '-');
            }
        }
        return quotient;
    }

    /// <summary>
    /// 返回值：去除0（左对齐）后的传入的参
    /// </summary>
    StringBuilder clearSB(StringBuilder operand){
        for (int i = operand.Length, j = 0; j < i; j++){

            if (operand[0] == '0' && operand.Length != 1){
                operand.Remove(0, 1);
            } else break;

        }
        return operand;
    }


    /// <summary>
    /// a数小于b数时候
    /// </summary>
    public bool IsAsc(StringBuilder a, StringBuilder b){
        int[] digits1 = PutListByString(a.ToString(), 1);
        int[] digits2 = PutListByString(b.ToString(), 2);
        bool result = false;
        if (digits2.Length > digits1.Length){
            result = true;
        }
        if (digits2.Length == digits1.Length){
            for (int i = 0; i < digits1.Length; i++){
                if (digits1[i] > digits2[i]){
                    result = false;
                    i = digits1.Length;
                    break;
                }
                if (digits2[i] > digits1[i]){
                    result = true;
                    i = digits1.Length;
                    break;
                }
            }
        }
        return result;
    }


    /// <summary>
    /// Same comparison as IsAsc but true for |a| &lt;= |b|; the less-than path has already set
    /// result, so the final check matters only when no digit differed.
    /// </summary>
    public bool IsAscOrEqual(StringBuilder a, StringBuilder b){
        int[] digits1 = PutListByString(a.ToString(), 1);
        int[] digits2 = PutListByString(b.ToString(), 2);
        bool result = false;
        if (digits2.Length > digits1.Length){
            result = true;
        }
        if (digits2.Length == digits1.Length){
            int i = 0;
            bool tag_Equal = true;
            for (i = 0; i < digits1.Length; i++){
                if (digits1[i] > digits2[i]){
                    result = false;
                    i = digits1.Length;
                    tag_Equal = false;
                    break;
                }
                if (digits2[i] > digits1[i]){
                    result = true;
                    i = digits1.Length;
                    break;
                }
            }
            // i only reaches digits1.Length after all digits match, since the break paths leave i one
            // higher.
            if (i == digits1.Length && tag_Equal){
                result = true;
            }
        }
        return result;
    }

    /// <summary>
    /// 反向
    /// </summary>
    void Reverse(){
        int[] reversed1 = new int[operand1.Length];
        for (int i = 0; i < operand1.Length; i++){
            reversed1[i] = operand1[operand1.Length - i - 1];
        }
        operand1 = reversed1;


        int[] reversed2 = new int[operand2.Length];
        for (int j = 0; j < operand2.Length; j++){
            reversed2[j] = operand2[operand2.Length - j - 1];
        }
        operand2 = reversed2;
    }

    /// <summary>
    /// 获取执行操作返回的结果
    /// </summary>
    StringBuilder GetResult(bool minus = false){
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < result.Count; i++){
            if (minus && result[i] != 0){
                minus = false;
                sb.Append("-");
            } 
            sb.Append(result[i]);
        }
        return sb;
    }

    /// <summary>
    /// 设置操作数
    /// </summary>
    void SetOperand(StringBuilder a, StringBuilder b){
        // Flags are cleared first because PutListByString only ever sets them to true.
        p1_minus = false;
        p2_minus = false;
        operand1 = PutListByString(a.ToString(), 1);
        operand2 = PutListByString(b.ToString(), 2);
        result = new List<int>();
    }

    /// <summary>
    ///根据传入的数作为转换数
    ///@param number 数字str
    /// </summary>
    int[] PutListByString(string str, int pID){
        bool pminus = false;
        if (str[0] == '-'){
            pminus = true;
            switch (pID){
                case 1:
                    p1_minus = true;
                    break;
                case 2:
                    p2_minus = true;
                    break;
                default:
                    break;
            }
        }
        int length = str.Length;
        if (pminus){
            length--;
        }

        int[] op_int = new int[length];
        int startIndex = 0;
        if (pminus){
            startIndex = 1;
        }
        int k = 0;
        try{
            for (int i = startIndex; i < str.Length; i++){
                op_int[k] = System.Convert.ToInt32(str[i].ToString());
                k++;
            }
        } catch{
            op_int = new int[1];
        }
        return op_int;
    }
}
