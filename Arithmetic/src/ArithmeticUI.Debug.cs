/*
 * Implements a Windows Forms dialog for editing a channel expression. Each text edit builds a new
 * CalculationsManager over a demo data source and uses its Build result to set the validity label
 * and enable or disable OK. The two combo boxes append channel names and operators to the text.
 * The debug buttons share that same manager field to build, set "T", run and loop over it.
 * ExpressionEvaluator and ArithmeticComputation form a separate stack evaluator that shares three
 * stack fields and is not tied to the controls.
 */
using DataStore;
using InterfaceFactoryNS.CommonTypes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Arithmetic
{
    /// <summary>
    /// Dialog for editing a channel expression. The debug group is disabled in InitializeComponent,
    /// so the Create, Update, Run and Loop handlers run only once something enables that group.
    /// </summary>
    public class ArithmeticUI_Debug : Form
    {
        /// <summary>
        /// Stays null until Create, a qualifying text edit or a read of ValidExpression assigns it,
        /// and each of these replaces whatever manager was there.
        /// </summary>
        private ICalculationsManager<float> myCalculationsManager;

        private IContainer components;
        private RichTextBox richTextBox1;
        private Button okButton;
        private TextBox resultTextBox;
        private Label label1;
        private Button cancelButton;
        private Button createDebugButton;
        private TextBox timeTextBox;
        private Button updateDebugButton;
        private Button runDebugButton;
        private Button loopDebugButton;
        private RichTextBox loopRichTextBox;
        private ComboBox channelComboBox;
        private Label label2;
        private Label label3;
        private ComboBox functionsComboBox;
        private Label ValidEquation;
        private GroupBox groupBox1;
        private CheckBox enabledCheckBox;

        private readonly List<char> channels = new List<char>() { 'C', 'R' };
        /// <summary>
        /// Gives both the tokens ExpressionEvaluator pushes as operators and, in this order, the
        /// entries of the functions combo box.
        /// </summary>
        private readonly List<char> operators = new List<char>() { '+', '*', '/', '-' };
        private readonly List<char> digits = new List<char>() { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', '.' };

        /// <summary>
        /// These are fields, not locals, so ExpressionEvaluator clears them at the start of each
        /// call.
        /// </summary>
        private readonly Stack<char> operatorStack = new Stack<char>();
        /// <summary>
        /// Holds operands and intermediate results, and the evaluator's answer is the value popped
        /// last from here.
        /// </summary>
        private readonly Stack<double> numberStack = new Stack<double>();
        private readonly StringBuilder numBuilder = new StringBuilder();

        /// <summary>
        /// For a ChannelCount of 4 the channel list is "Channel1" to "Channel4", so the names are
        /// one-based.
        /// </summary>
        public ArithmeticUI_Debug(VirtualChannelIndex chan)
        {
            InitializeComponent();
            channelComboBox.Items.Clear();
            for (int c = 0; c < ArithmeticCommon.ChannelCount; c++)
                channelComboBox.Items.Add("Channel" + (c + 1));

            functionsComboBox.Items.Clear();
            foreach (char op in operators)
                functionsComboBox.Items.Add(op);
        }

        /// <summary>
        /// There is no precedence: pending operators are applied from the top of the stack, so
        /// "8/4/2" gives 8/(4/2) = 4. '(' and any other character, such as spaces or channel names,
        /// are skipped, and each ')' applies one pending operator.
        /// </summary>
        public string ExpressionEvaluator(string exp)
        {
            // Clearing matters because an earlier call that threw part way can leave stale entries
            // in these fields.
            operatorStack.Clear();
            numberStack.Clear();
            numBuilder.Clear();
            // Trace for "(2-3)+4": '(' is skipped, 2 and '-' and 3 are pushed, ')' applies '-' to
            // give -1, then '+' and 4 are pushed, and the final loop gives -1+4 = 3.
            for (int i = 0; i < exp.Length; i++)
            {
                if (operators.Contains(exp[i]))
                {
                    operatorStack.Push(exp[i]);
                }
                else if (digits.Contains(exp[i]))
                {
                    // while number exists in exp then keep appending
                    while (i != exp.Length && digits.Contains(exp[i]))
                        numBuilder.Append(exp[i++]);

                    // InvariantCulture makes '.' the decimal separator whatever the user's locale
                    // is.
                    numberStack.Push(Convert.ToDouble(numBuilder.ToString(), CultureInfo.InvariantCulture));
                    numBuilder.Clear();
                    // The inner loop stops one past the number, so stepping back keeps the for
                    // increment from skipping that character.
                    i--;
                }
                else if (exp[i] == ')')
                    ArithmeticComputation();
            }

            // Stops once one number is left or no operator remains.
            while (numberStack.Count != 1 && operatorStack.Count != 0)
                ArithmeticComputation();

            // Pop throws on text with no digits. For "2 3" there is no operator, so the loop stops
            // with two numbers and the last one, "3", is returned.
            return Convert.ToString(numberStack.Pop(), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Applies only the top pending operator to the top two numbers and pushes the result back,
        /// so each call reduces both stacks.
        /// </summary>
        public void ArithmeticComputation()
        {
            // Peek throws InvalidOperationException on an empty operator stack, and Pop does the
            // same if fewer than two numbers remain.
            if (operatorStack.Peek() == '+')
            {
                numberStack.Push(numberStack.Pop() + numberStack.Pop());
                // The operator is popped after the arithmetic, so if a number Pop throws, the
                // operator is left on the stack.
                operatorStack.Pop();
            }
            else if (operatorStack.Peek() == '*')
            {
                numberStack.Push(numberStack.Pop() * numberStack.Pop());
                operatorStack.Pop();
            }
            else if (operatorStack.Peek() == '/')
            {
                // The right operand is on top, so it is popped first. For + and * the order
                // doesn't matter.
                double right = numberStack.Pop();
                // With 8 then 2 pushed, right is 2 and left is 8, giving 4.
                double left = numberStack.Pop();
                numberStack.Push(left / right);
                operatorStack.Pop();
            }
            else if (operatorStack.Peek() == '-')
            {
                // With 5 then 3 pushed, the result is 5 - 3 = 2, not -2.
                double right = numberStack.Pop();
                double left = numberStack.Pop();
                numberStack.Push(left - right);
                operatorStack.Pop();
            }
        }

        private void OK_Click(object sender, EventArgs e)
        {
            // Callers that use ShowDialog see OK and can then read Expression and
            // EnabledExpression.
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            var input = richTextBox1.Text;
            // The designer also sets DialogResult.Cancel on this button and makes it the form's
            // CancelButton, so Esc leads here too.
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            string expression = richTextBox1.Text;
            // The Build result is not checked here, so the manager is kept even when the text does
            // not build.
            myCalculationsManager = new CalculationsManager<float>(expression);
            myCalculationsManager.AddDemoDataSource();
            myCalculationsManager.Build();
        }

        private void updateButton_Click(object sender, EventArgs e)
        {
            // TryParse uses the current culture. Nothing happens on unparsable text or before a
            // manager exists.
            if (float.TryParse(timeTextBox.Text, out float newTime))
            {
                if (myCalculationsManager != null)
                {
                    // Sets the variable named "T" on the current manager to the parsed time.
                    myCalculationsManager.UpdateVariables("T", newTime);
                    resultTextBox.Text = "Updated";
                }
            }
        }

        private void runButton_Click(object sender, EventArgs e)
        {
            // The result is formatted with ToString in the current culture, and "error" is shown
            // when no manager exists.
            resultTextBox.Text = myCalculationsManager != null ? myCalculationsManager.Calulcation().ToString() : "error";

            if (myCalculationsManager != null)
            {
                // Two samples are taken from a fresh enumerator and their return values are
                // discarded.
                var e2 = myCalculationsManager.GetEnumerator();
                e2.GetSampleAndMove();
                e2.GetSampleAndMove();
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // reset first so all signals start in the same place
            loopRichTextBox.Text = "";

            myCalculationsManager.ResetDataSource();

            if (myCalculationsManager != null)
            {
                // The text box is rewritten once per value, giving one value per line in
                // enumeration order.
                foreach (var i in myCalculationsManager)
                {
                    loopRichTextBox.Text = loopRichTextBox.Text + i.ToString() + "\n";
                }
            }
        }

        /// <summary>
        /// SelectedIndexChanged fires only when the index changes, so picking the same entry twice
        /// in a row appends nothing. Appending raises TextChanged, which revalidates the
        /// expression.
        /// </summary>
        private void channelComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With the default text, picking "Channel2" gives "5 + Channel1 Channel2", and no
            // operator is inserted between them.
            richTextBox1.Text += " " + channelComboBox.SelectedItem.ToString();
            richTextBox1.ScrollToCaret();
        }

        private void functionsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The char ToString gives the bare operator, for example " +" is appended.
            richTextBox1.Text += " " + functionsComboBox.SelectedItem.ToString();
            richTextBox1.ScrollToCaret();
        }

        /// <summary>
        /// Runs on every edit and replaces myCalculationsManager with a demo-backed one, dropping
        /// any manager made by Create.
        /// </summary>
        private void richTextBox1_TextChanged(object sender, EventArgs e)
        {
            var s = richTextBox1.Text;
            bool isValid = false;

            // if the expression is empty or the parantheses aren't closed
            // don't build, avoids an exception
            Regex openRegex = new Regex(@"\(");
            Regex closeRegex = new Regex(@"\)");
            int openCount = openRegex.Matches(s).Count;
            int closeCount = closeRegex.Matches(s).Count;

            // This compares counts only, so ")(" passes and is left to Build. Empty or unbalanced
            // text keeps the previous manager and marks the expression invalid.
            if (s != string.Empty && openCount == closeCount)
            {
                // Each accepted keystroke builds a whole new manager and data source.
                myCalculationsManager = new CalculationsManager<float>(s);
                myCalculationsManager.AddDemoDataSource();
                isValid = myCalculationsManager.Build();
            }

            if (isValid)
            {
                ValidEquation.Text = "Valid equation";
                ValidEquation.BackColor = Color.Green;
                // OK stays disabled while the text is invalid, so that button cannot close the
                // dialog with an invalid expression.
                okButton.Enabled = true;
            }
            else
            {
                ValidEquation.Text = "Invalid equation";
                ValidEquation.BackColor = Color.Red;
                okButton.Enabled = false;
            }
        }

        public bool EnabledExpression
        {
            // The checkbox starts checked, so this reads true unless the user or a caller clears
            // it.
            get => enabledCheckBox.Checked;
            set => enabledCheckBox.Checked = value;
        }

        public string Expression
        {
            get => richTextBox1.Text;
            // Assigning here raises TextChanged, because the handler is attached at that point, so
            // the new text is validated and the manager is replaced.
            set => richTextBox1.Text = value;
        }

        // for use when click [OK] to mark it as invalid if not
        public bool ValidExpression
        {
            get
            {
                // Unlike the TextChanged check, parentheses aren't counted here, and each read
                // replaces myCalculationsManager.
                var s = richTextBox1.Text;
                // Empty text is rejected without building a manager, so the previous one is kept.
                if (s == string.Empty)
                    return false;

                myCalculationsManager = new CalculationsManager<float>(s);
                myCalculationsManager.AddDemoDataSource();
                return myCalculationsManager.Build();
            }
        }

        private void ArithmeticUI_Load(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in the code shown, so the null check leaves only the
            // base disposal.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The default text is assigned before the TextChanged handler is attached, so it is not
        /// validated at startup. The label reads "Valid Equation" and OK starts enabled.
        /// </summary>
        private void InitializeComponent()
        {
            richTextBox1 = new RichTextBox();
            okButton = new Button();
            resultTextBox = new TextBox();
            label1 = new Label();
            cancelButton = new Button();
            createDebugButton = new Button();
            timeTextBox = new TextBox();
            updateDebugButton = new Button();
            runDebugButton = new Button();
            loopDebugButton = new Button();
            loopRichTextBox = new RichTextBox();
            channelComboBox = new ComboBox();
            label2 = new Label();
            label3 = new Label();
            functionsComboBox = new ComboBox();
            ValidEquation = new Label();
            groupBox1 = new GroupBox();
            enabledCheckBox = new CheckBox();
            groupBox1.SuspendLayout();
            this.SuspendLayout();
            //
            // richTextBox1
            //
            richTextBox1.Location = new Point(10, 32);
            richTextBox1.Name = "richTextBox1";
            richTextBox1.Size = new Size(685, 144);
            richTextBox1.TabIndex = 0;
            richTextBox1.Text = "5 + Channel1";
            richTextBox1.TextChanged += new EventHandler(richTextBox1_TextChanged);
            //
            // okButton
            //
            okButton.Location = new Point(620, 182);
            okButton.Name = "okButton";
            okButton.Size = new Size(75, 23);
            okButton.TabIndex = 1;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new EventHandler(OK_Click);
            //
            // resultTextBox
            //
            resultTextBox.Location = new Point(73, 30);
            resultTextBox.Name = "resultTextBox";
            resultTextBox.Size = new Size(528, 20);
            resultTextBox.TabIndex = 2;
            //
            // label1
            //
            label1.AutoSize = true;
            label1.Location = new Point(22, 33);
            label1.Name = "label1";
            label1.Size = new Size(45, 13);
            label1.TabIndex = 3;
            label1.Text = "Results:";
            //
            // cancelButton
            //
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(538, 182);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(75, 23);
            cancelButton.TabIndex = 4;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += new EventHandler(Cancel_Click);
            //
            // createDebugButton
            //
            createDebugButton.Location = new Point(19, 56);
            createDebugButton.Name = "createDebugButton";
            createDebugButton.Size = new Size(75, 23);
            createDebugButton.TabIndex = 5;
            createDebugButton.Text = "Create";
            createDebugButton.UseVisualStyleBackColor = true;
            createDebugButton.Click += new EventHandler(button1_Click);
            //
            // timeTextBox
            //
            timeTextBox.Location = new Point(103, 87);
            timeTextBox.Name = "timeTextBox";
            timeTextBox.Size = new Size(108, 20);
            timeTextBox.TabIndex = 6;
            //
            // updateDebugButton
            //
            updateDebugButton.Location = new Point(22, 85);
            updateDebugButton.Name = "updateDebugButton";
            updateDebugButton.Size = new Size(75, 23);
            updateDebugButton.TabIndex = 7;
            updateDebugButton.Text = "Update";
            updateDebugButton.UseVisualStyleBackColor = true;
            updateDebugButton.Click += new EventHandler(updateButton_Click);
            //
            // runDebugButton
            //
            runDebugButton.Location = new Point(22, 114);
            runDebugButton.Name = "runDebugButton";
            runDebugButton.Size = new Size(75, 23);
            runDebugButton.TabIndex = 8;
            runDebugButton.Text = "Run";
            runDebugButton.UseVisualStyleBackColor = true;
            runDebugButton.Click += new EventHandler(runButton_Click);
            //
            // loopDebugButton
            //
            loopDebugButton.Location = new Point(310, 99);
            loopDebugButton.Name = "loopDebugButton";
            loopDebugButton.Size = new Size(123, 38);
            loopDebugButton.TabIndex = 9;
            loopDebugButton.Text = "Loop";
            loopDebugButton.UseVisualStyleBackColor = true;
            loopDebugButton.Click += new EventHandler(button2_Click);
            //
            // loopRichTextBox
            //
            loopRichTextBox.Location = new Point(22, 143);
            loopRichTextBox.Name = "loopRichTextBox";
            loopRichTextBox.Size = new Size(400, 83);
            loopRichTextBox.TabIndex = 10;
            loopRichTextBox.Text = "";
            //
            // channelComboBox
            //
            channelComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            channelComboBox.FormattingEnabled = true;
            channelComboBox.Location = new Point(72, 184);
            channelComboBox.Name = "channelComboBox";
            channelComboBox.Size = new Size(121, 21);
            channelComboBox.TabIndex = 11;
            channelComboBox.SelectedIndexChanged += new EventHandler(channelComboBox_SelectedIndexChanged);
            //
            // label2
            //
            label2.AutoSize = true;
            label2.Location = new Point(12, 187);
            label2.Name = "label2";
            label2.Size = new Size(54, 13);
            label2.TabIndex = 12;
            label2.Text = "Channels:";
            //
            // label3
            //
            label3.AutoSize = true;
            label3.Location = new Point(199, 187);
            label3.Name = "label3";
            label3.Size = new Size(56, 13);
            label3.TabIndex = 13;
            label3.Text = "Functions:";
            //
            // functionsComboBox
            //
            functionsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            functionsComboBox.FormattingEnabled = true;
            functionsComboBox.Location = new Point(261, 184);
            functionsComboBox.Name = "functionsComboBox";
            functionsComboBox.Size = new Size(121, 21);
            functionsComboBox.TabIndex = 14;
            functionsComboBox.SelectedIndexChanged += new EventHandler(functionsComboBox_SelectedIndexChanged);
            //
            // ValidEquation
            //
            ValidEquation.AutoSize = true;
            ValidEquation.Location = new Point(82, 10);
            ValidEquation.Name = "ValidEquation";
            ValidEquation.Size = new Size(75, 13);
            ValidEquation.TabIndex = 15;
            ValidEquation.Text = "Valid Equation";
            //
            // groupBox1
            //
            groupBox1.Controls.Add(loopRichTextBox);
            groupBox1.Controls.Add(loopDebugButton);
            groupBox1.Controls.Add(runDebugButton);
            groupBox1.Controls.Add(updateDebugButton);
            groupBox1.Controls.Add(timeTextBox);
            groupBox1.Controls.Add(createDebugButton);
            groupBox1.Controls.Add(label1);
            groupBox1.Controls.Add(resultTextBox);
            groupBox1.Enabled = false;
            groupBox1.Location = new Point(12, 256);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(685, 234);
            groupBox1.TabIndex = 16;
            groupBox1.TabStop = false;
            groupBox1.Text = "Debug options";
            //
            // enabledCheckBox
            //
            enabledCheckBox.AutoSize = true;
            enabledCheckBox.Checked = true;
            enabledCheckBox.CheckState = CheckState.Checked;
            enabledCheckBox.Location = new Point(10, 9);
            enabledCheckBox.Name = "enabledCheckBox";
            enabledCheckBox.Size = new Size(65, 17);
            enabledCheckBox.TabIndex = 34;
            enabledCheckBox.Text = "Enabled";
            enabledCheckBox.UseVisualStyleBackColor = true;
            //
            // ArithmeticUI_Debug
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = cancelButton;
            this.ClientSize = new Size(707, 502);
            this.Controls.Add(enabledCheckBox);
            this.Controls.Add(groupBox1);
            this.Controls.Add(ValidEquation);
            this.Controls.Add(functionsComboBox);
            this.Controls.Add(label3);
            this.Controls.Add(label2);
            this.Controls.Add(channelComboBox);
            this.Controls.Add(cancelButton);
            this.Controls.Add(okButton);
            this.Controls.Add(richTextBox1);
            this.Name = "ArithmeticUI";
            this.Text = "Arithmetic";
            this.Load += new EventHandler(ArithmeticUI_Load);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
