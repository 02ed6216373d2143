using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Globalization;

namespace StkImExTool
{
    class ProfileConv
    {
        private double m_dInitPropDelay;
        private const double dMinDataValidTime_s = 1.0e-4;
        private const double dSpeedOfLight_mps = 2.99792458e8;
        private List<FaderData> m_vFaderData;

        /// <summary>
        /// This holds one parsed report record; the time is relative to the first record.
        /// </summary>
        private class FileData
        {
            public double dTime_s;
            public double dPropDelay_s;
            public double dAtt_dB;
            public double dDoppler_Hz;
        }

        /// <summary>
        /// This holds one emitted fader step: its valid time, Doppler, absolute power, and delay
        /// direction (-1, 0 or 1).
        /// </summary>
        private class FaderData
        {
            public int iTauSign;
            public double dDataValidTime_s;
            public double dDopplerShift_Hz;
            public double dAbsPower_dB;
        }

        const uint c_uFadFineDelay50MHzGroups = 4;

        private enum GridAdditionalDelay
        {
            ADL_HIGH_RESOLUTION,    /* step size of 200 ps with accumulated error of 4 ns       */
            ADL_LOW_RESOLUTION,     /* step size of 2ns with accumulated error of appr. 40 ns  */
            ADL_RESOLUTION_MAX
        }

        const uint c_uMaxNumPaths = 5; /* Typically 4 MIMO for 2 baseband outputs, plus one path for relative path value = 4 + 1 = 5 */

        //  Used for combined fad_udyn file space reservation.
        private class DynamicProfileHeader
        {
            public uint Version;        // File version info
	        public uint MagicNoLow;     // Magic Number to check if SigGen has written to it
	        public uint MagicNoHigh;    // Magic Number to check if SigGen has written to it
	        public GridAdditionalDelay GridAddDel;
	        public uint AddDelInit;
	        public uint NoProfileSets;
        }

        private class ProfileEntry
        {       
	        public int SignalLossRayleigh;
	        public int Validity;
	        public int SignalLossPD;
	        public uint DopplerUpsampling;
	        public int PhaseIncrement;
	        public int AddDelIncr;
        }

        private class RplffEntry
        {
	        public float refpathloss;				// path loss computed in the simulator for each link */
	        public float refricefactor;				// rice factor - for future use */
        }

        private class RefPathLossFileHeader
        {
	        //	Used for reference path loss
	        public uint Version;
	        public uint MagicNoLow;
	        public uint MagicNoHigh;

	        //	RX specific reference path loss values
	        public float RefChanPow;			// Reference channel power used to scale all other channels, units: dBm
	        public float RmsChanPower;		    // Channel power used for AWGN calculation, could differ from RefChanPow, units: dBm
        }
        private class RefFile
        {
            public RefPathLossFileHeader fileHeader = new RefPathLossFileHeader();           
            public RplffEntry[] rfval = new RplffEntry[c_uMaxNumPaths + 15];
        }

	    private double m_dFaderDataMaxPower_dB;
	    private double m_dFaderDataMinPower_dB;
	    private double m_dFaderDataMeanPower_dB;

        private double m_dPropDlyStepSize;
        private bool m_bIsDebug;
        private ProgressBar m_ProgBar;

        /// <summary>
        /// The step size is in seconds of delay. It sets both the emission threshold and the delay
        /// granularity.
        /// </summary>
        public ProfileConv(double dPropDlyStepSize, ProgressBar pProBar)
        {
            m_dPropDlyStepSize = dPropDlyStepSize;
            m_vFaderData = new List<FaderData>();
            // Starting values: the maximum starts at -199 dB so that any real attenuation replaces
            // it. The minimum starts at 0 dB, so only negative values lower it.
            m_dFaderDataMaxPower_dB = -199.0;
            m_dFaderDataMinPower_dB = 0.0;
            m_dFaderDataMeanPower_dB = 0.0;
            m_bIsDebug = false;
            m_ProgBar = pProBar;
        }
                
        /// <summary>
        /// Returns 1 if a name is empty or the report file is missing, and otherwise the profile
        /// writer's code.
        /// </summary>
        public int ConvertReport(string sReportFileName, string sProfileFileName, double dSigFreq_Hz)
        {
            //input and output file name check
            if (sReportFileName.Length == 0 || sProfileFileName.Length == 0)
            {
                return 1;
            }

            double dDeltaDelayMPS = dSpeedOfLight_mps * m_dPropDlyStepSize;

            double dPropDelayMax = 0.0;
            // The minimum delay starts at a large value so that the first emitted delay replaces
            // it.
            double dPropDelayMin = 9999.9;
            double dOrigRepTime = 0;

            String[] words;
            String[] timeWords;

            FileData tNextFileData = new FileData();
            FileData tCurFileData = new FileData();

            //read file
            if (File.Exists(sReportFileName) == false)
            {
                return 1;
            }

            StreamReader objReader = File.OpenText(sReportFileName);

            //omit comment block
            string sLine = "";
            // Skip the header block up to and including the dashed separator line; the next line
            // is then the first data record.
            while (((sLine = objReader.ReadLine()) != null)
                && (sLine.Contains("------------") == false));
            sLine = objReader.ReadLine();

            //analyzing first event time as start point.
            words = sLine.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // Field 3 is a time of day as h:m:s.ms, and fields 4, 5 and 6 are propagation delay,
            // attenuation and Doppler. A line with fewer fields throws here.
            timeWords = words[3].Split(new char[] { ':', '.' }, StringSplitOptions.RemoveEmptyEntries);

            double[] arTimeVal = new double[4];
            for (uint tvaluecnt = 0; tvaluecnt < 4; ++tvaluecnt)
            {
                arTimeVal[tvaluecnt] = double.Parse(timeWords[tvaluecnt], CultureInfo.InvariantCulture.NumberFormat);
            }

            // The absolute time of the first record is the zero point for all later records. For
            // example, 01:02:03.500 gives 3723 + 0.5 = 3723.5 s.
            dOrigRepTime = arTimeVal[0] * 3600.0 + arTimeVal[1] * 60.0 + arTimeVal[2] + 0.001 * arTimeVal[3];

            m_dInitPropDelay = double.Parse(words[4], CultureInfo.InvariantCulture.NumberFormat);

            tCurFileData.dTime_s = 0.0;
            tCurFileData.dPropDelay_s = m_dInitPropDelay;
            tCurFileData.dAtt_dB = double.Parse(words[5],CultureInfo.InvariantCulture.NumberFormat);
            tCurFileData.dDoppler_Hz = double.Parse(words[6],CultureInfo.InvariantCulture.NumberFormat);

            while ((sLine = objReader.ReadLine()) != null) {
                //Analyze each line
                words = sLine.Split(new char[]{' '},StringSplitOptions.RemoveEmptyEntries);

                timeWords = words[3].Split(new char[] { ':', '.' }, StringSplitOptions.RemoveEmptyEntries);
                for (uint tvaluecnt = 0; tvaluecnt < 4; ++tvaluecnt)
                {
                    arTimeVal[tvaluecnt] = double.Parse(timeWords[tvaluecnt], CultureInfo.InvariantCulture.NumberFormat);
                }

                tNextFileData.dTime_s = arTimeVal[0] * 3600.0 + arTimeVal[1] * 60.0 + arTimeVal[2] + 0.001 * arTimeVal[3] - dOrigRepTime;
                tNextFileData.dPropDelay_s = double.Parse(words[4], CultureInfo.InvariantCulture.NumberFormat);
                tNextFileData.dAtt_dB = double.Parse(words[5], CultureInfo.InvariantCulture.NumberFormat);
                tNextFileData.dDoppler_Hz = double.Parse(words[6], CultureInfo.InvariantCulture.NumberFormat);

                double dTimeDiff = tNextFileData.dTime_s - tCurFileData.dTime_s;
                double dDelta = tNextFileData.dPropDelay_s - tCurFileData.dPropDelay_s;

                int i_sign = sign(dDelta);

                double dDeltaAtt = tNextFileData.dAtt_dB - tCurFileData.dAtt_dB;

                // A fader entry is emitted only when the delay has moved by at least one step,
                // more than 1 s has passed, or the attenuation has changed by more than 0.1 dB.
                // Smaller changes are folded into the next emitted entry.
                if ( (m_dPropDlyStepSize <= Math.Abs(dDelta)) || (dTimeDiff > 1.0) || (Math.Abs(dDeltaAtt) > 0.1) )
                {
                    FaderData tFaderData = new FaderData();
                    tFaderData.dAbsPower_dB = tCurFileData.dAtt_dB;

                    if ( m_dPropDlyStepSize <= Math.Abs(dDelta) )
                    {
                        // The delay change is split into whole steps, and the time is shared
                        // evenly between them. For example, a change of 2.5 steps over 1 ms gives
                        // 2 entries of 0.5 ms each. A share below 1e-4 s is raised to 1e-4 s.
                        uint uSamples = (uint)Math.Floor(Math.Abs(dDelta) / m_dPropDlyStepSize);
                        double dAdDeltaDataValidTime = dTimeDiff / uSamples;
                        if (dAdDeltaDataValidTime < dMinDataValidTime_s)
                        {
                             dAdDeltaDataValidTime = dMinDataValidTime_s;
                        }
                        tFaderData.dDataValidTime_s = dAdDeltaDataValidTime;
                        // Distance per delay step divided by the time per step gives the range
                        // rate. For example, a 1 ns step is 0.2998 m; over 1 ms that is 299.8 m/s,
                        // which at 2 GHz gives a Doppler of -2000 Hz.
                        double dTmpDelta = dDeltaDelayMPS * i_sign / dAdDeltaDataValidTime;
                        //Doppler doesn't change, because pahse jump due to delay change is handled by
                        // phase increment
                        for (uint i =0; i < uSamples;++i)
                        {
                            tFaderData.dDopplerShift_Hz = -dTmpDelta/dSpeedOfLight_mps * dSigFreq_Hz;
                            tFaderData.iTauSign = i_sign;
                            m_vFaderData.Add(tFaderData);                            
                        }
                        // Only the whole steps are committed, so the remainder carries into the
                        // next change instead of being lost.
                        tNextFileData.dPropDelay_s = tCurFileData.dPropDelay_s + i_sign * uSamples * m_dPropDlyStepSize;
                    }
                    else
                    {
                        tFaderData.dDataValidTime_s = dTimeDiff;
                        tFaderData.dDopplerShift_Hz = 0.0;
                        tFaderData.iTauSign = 0;
                        m_vFaderData.Add(tFaderData);
                        // The committed delay is kept unchanged, so changes below one step keep
                        // accumulating against it instead of being lost.
                        tNextFileData.dPropDelay_s = tCurFileData.dPropDelay_s;
                    }

                    if (tFaderData.dAbsPower_dB > m_dFaderDataMaxPower_dB)
                    {
                        m_dFaderDataMaxPower_dB = tFaderData.dAbsPower_dB ;
                    }
                    if (tFaderData.dAbsPower_dB < m_dFaderDataMinPower_dB)
                    {
                        m_dFaderDataMinPower_dB = tFaderData.dAbsPower_dB;
                    }
                    // The time-weighted sum of power is divided by the total elapsed time after
                    // the loop, which gives the mean.
                    m_dFaderDataMeanPower_dB += ( tFaderData.dAbsPower_dB * dTimeDiff );

                    if (tCurFileData.dPropDelay_s > dPropDelayMax)
                    {
                        dPropDelayMax = tCurFileData.dPropDelay_s;
                    }
                    if (tCurFileData.dPropDelay_s < dPropDelayMin)
                    {
                        dPropDelayMin = tCurFileData.dPropDelay_s;
                    }
                    tCurFileData.dTime_s = tNextFileData.dTime_s;
                    tCurFileData.dPropDelay_s = tNextFileData.dPropDelay_s;
                    tCurFileData.dAtt_dB = tNextFileData.dAtt_dB;
                    // The Doppler carried forward is the computed shift, not the report's own
                    // Doppler column.
                    tCurFileData.dDoppler_Hz = tFaderData.dDopplerShift_Hz;
                }
            
            }
            // The last committed delay is counted too, so its group gets a file.
            if (tCurFileData.dPropDelay_s > dPropDelayMax)
            {
                dPropDelayMax = tCurFileData.dPropDelay_s;
            }
            // The division happens only when time has advanced, so a report with a single record
            // leaves the sum undivided.
            if (tNextFileData.dTime_s > 0.0)
            {
		        m_dFaderDataMeanPower_dB /= tNextFileData.dTime_s;
            }
            objReader.Close();

            int iRetVal = WriteFaderProfileFile(sProfileFileName, dPropDelayMax, dPropDelayMin, m_dInitPropDelay);
            WritePowerReferenceFile(sProfileFileName);

            return iRetVal;
        }

        /// <summary>
        /// Returns 1 when there are no fader entries. Returns 2 when the initial delay had to be
        /// clipped, and 3 when the delay leaves the group range. Otherwise returns 0.
        /// </summary>
        private int WriteFaderProfileFile(string sProfileOutputFile, double dFaderDataMaxDelay_s, double dFaderDataMinDelay_s, double dInitDelay_s)
        {
	        if (m_vFaderData.Any() == false)
	        {
		        return 1; //no fader data contained
	        }

	        int iRetVal = 0;
            const uint ADD_DELAY_RESET_VALUE = 0xD0000000;

	        // Delay groups are 40 µs wide, counted from zero delay, and each group gets its own
	        // output file. For example, a largest delay of 100 µs needs 3 groups, and one of 80 µs
	        // does too.
	        uint uGroupDlyGroups						= (uint)Math.Floor((dFaderDataMaxDelay_s / 40.0e-6)) + 1;

	        if (uGroupDlyGroups == 0)
	        {
		        uGroupDlyGroups = 1; //Need at least one if times are small
	        }

	        // Copy of the coarse group delay is used to determine if there is enough free space in profile file
	        // In case of overlap time has to be decreased

	        uint[] arAddDlyInit = new uint[uGroupDlyGroups];
	        double dFaderDataMaxDlyCopy = dFaderDataMaxDelay_s;
	        string[] arGroupProfFileName = new string[uGroupDlyGroups];

	        FileStream[] arProfileWriter = new FileStream[uGroupDlyGroups];
	        BinaryWriter[] arBinaryWriter = new BinaryWriter[uGroupDlyGroups];

            StreamWriter[] arbwDbg = new StreamWriter[uGroupDlyGroups];

	        double[]   arLocTime    = new double[uGroupDlyGroups];
	        double dLocalTime = 0.0;
            double[] arDoppler = new double[uGroupDlyGroups];
	        double dSumDoppler = 0.0;

	        GridAdditionalDelay eGridVal = GridAdditionalDelay.ADL_LOW_RESOLUTION;

	        uint uAddDlyShiftLo = 0;
	        uint uAddDlyShiftHi = 0;
	        uint uAddDlyInitHi = 0;
	        uint uCurFile = 0;

            int iProgStart = m_ProgBar.Value;
            // The step is an integer, so it becomes 0 when there are more fader entries than
            // remaining progress-bar units.
            m_ProgBar.Step = (m_ProgBar.Maximum - iProgStart) / m_vFaderData.Count;

            // Cycle through all files in the test vector set
	        for (uint uProcessedFiles = 0; uProcessedFiles < uGroupDlyGroups; ++uProcessedFiles) 
	        {			
		        //Construct file name containing a suffix with two digits indicating the combined profile file name
                string sVal = String.Format("{0:000}",uProcessedFiles);
		        arGroupProfFileName[uProcessedFiles] = sProfileOutputFile;
                // Each group's file name is the template with "000" replaced by the three-digit
                // group index. This relies on the template containing "000".
                arGroupProfFileName[uProcessedFiles] = arGroupProfFileName[uProcessedFiles].Replace("000",sVal);
                arProfileWriter[uProcessedFiles] = new FileStream(arGroupProfFileName[uProcessedFiles], FileMode.Create);
                arBinaryWriter[uProcessedFiles] = new BinaryWriter(arProfileWriter[uProcessedFiles]);
                if (m_bIsDebug)
                {
                    arbwDbg[uProcessedFiles] = new StreamWriter(arGroupProfFileName[uProcessedFiles]+"_debug");
                }
		        // Target position for first profile data set.
		        // Magic number and any parameter depending on combined ADT file size has to
		        // be written as last step.
                arBinaryWriter[uProcessedFiles].Seek(24, SeekOrigin.Begin);
		
		        arAddDlyInit[uProcessedFiles]			= 0;
                arLocTime[uProcessedFiles] = 0.0;
		        arDoppler[uProcessedFiles]				= 0.0;
	        } // for (uint uProcessedFiles = 0; uProcessedFiles < uGroupDlyGroups;++uProcessedFiles)


	        if (iRetVal == 0) 
	        {
		        // Check if initial delay fits into available range. DelayRange - sum of profile groups must be able to
		        // gather intial delay
                double dInitDlyGroup = 0.0;
		        do
		        {
			        // The initial delay is split into a 40 µs coarse index and a remainder. The
			        // remainder is expressed in units of 5 ps (Hi) and 0.5 ns (Lo). For example, a
			        // 10 µs remainder gives Hi = 2,000,000 and Lo = 20,000.
			        dInitDlyGroup = Math.Floor((dInitDelay_s / 40.0e-6));
			        uAddDlyInitHi = (uint)dInitDlyGroup;
			        uCurFile = uAddDlyInitHi;
			        dFaderDataMaxDlyCopy = dInitDelay_s;
			        dInitDelay_s -= (40.0e-6 * dInitDlyGroup);
			        if (dInitDelay_s < 0.0)
			        {					
				        dInitDelay_s = 0.0;
				        iRetVal = 2;
			        }
			        uAddDlyShiftHi = (uint)Math.Floor((dInitDelay_s * 2.0e11));
			        uAddDlyShiftLo = (uint)Math.Floor((dInitDelay_s * 2.0e9));
			        // Lo is capped at 0x80000, and return code 2 flags that the range was
			        // exceeded.
			        if (uAddDlyShiftLo > 0x80000)
			        {
				        uAddDlyShiftLo = 0x80000;
				        iRetVal = 2;
			        }
		        } while (false);

		        for (int iFaderIdx = 0; iFaderIdx < m_vFaderData.Count; ++iFaderIdx)
		        {	
			        ProfileEntry tProfileEntry = new ProfileEntry();

			        // Rayleigh fader channel status (set to zero for rice/rayleigh fading) - 0x0: Raileigh fader; 0x1: Rice Fader
			        tProfileEntry.SignalLossRayleigh	= 0;


			        // Profile validity time - will be formatted below
                    double dTmpVal = 1.0e-6 * Math.Floor((m_vFaderData[iFaderIdx].dDataValidTime_s * 1.0e9 + 0.5e-6) / 1.0e-6);
                    tProfileEntry.Validity = (int)Math.Abs(dTmpVal / 1000000000.0 / 1.0e-6 + 0.5);

			        dLocalTime += m_vFaderData[iFaderIdx].dDataValidTime_s;

			        // Signal loss / attenuation of channel - will be formatted below
                    double dAttenuation = Math.Pow(10.0, (m_vFaderData[iFaderIdx].dAbsPower_dB - m_dFaderDataMaxPower_dB) / 20.0);
                    if (dAttenuation > (1.0 - Math.Pow(2.0, -31.0)))
                    {
                        tProfileEntry.SignalLossPD = (int)(Math.Pow(2.0, 31.0) - 1.0);
                    }
                    else
                    {
                        tProfileEntry.SignalLossPD = (int)Math.Floor(Math.Abs(dAttenuation * Math.Pow(2.0, 31.0) + 0.5));
                    }


			        // Doppler for upsampling filter
                    // A negative Doppler is kept as its two's complement.
                    tProfileEntry.DopplerUpsampling = (uint)(long)((Math.Pow(2.0, 33.0))*128.0*m_vFaderData[iFaderIdx].dDopplerShift_Hz/(4.0*25.0e6) + 0.5);

			        // Phase increment (Doppler)
			        double dPhaseTemp = m_vFaderData[iFaderIdx].dDopplerShift_Hz / (4*25.0e6);
                    tProfileEntry.PhaseIncrement = (int)(dPhaseTemp * Math.Pow(2.0,40.0));

			        // Coarse Additional Delay
                    dSumDoppler += m_vFaderData[iFaderIdx].dDopplerShift_Hz * m_vFaderData[iFaderIdx].dDataValidTime_s;
			        tProfileEntry.AddDelIncr = m_vFaderData[iFaderIdx].iTauSign;
			        // Each delay increment moves the tracked delay by 0.5 ns. The group is chosen
			        // from the tracked delay, not from the report.
			        dFaderDataMaxDlyCopy += m_vFaderData[iFaderIdx].iTauSign * 0.5e-009;

			        uint uSelectedFile = 0;


			        // ------------------  End common part of grouping ------------------

			        // ------------------  Start specific part of grouping --------------

                    uSelectedFile = (uint)Math.Floor(dFaderDataMaxDlyCopy / 40.0e-6);
			        // A delay beyond the last group stops the loop with code 3. Headers and file
			        // closes still run for what was written.
			        if (uSelectedFile >= uGroupDlyGroups)
			        {
				        iRetVal = 3;
				        break;
			        }
			        // While the delay stays in the same group, entries go straight to that group's
			        // file.
			        if (uSelectedFile == uCurFile)
			        {
				        // First data set after Initial shift
				        arBinaryWriter[uSelectedFile].Write(tProfileEntry.SignalLossRayleigh);
				        arBinaryWriter[uSelectedFile].Write(tProfileEntry.Validity);
				        arBinaryWriter[uSelectedFile].Write(tProfileEntry.SignalLossPD);
				        arBinaryWriter[uSelectedFile].Write(tProfileEntry.DopplerUpsampling);
				        arBinaryWriter[uSelectedFile].Write(tProfileEntry.PhaseIncrement);
				        arBinaryWriter[uSelectedFile].Write(tProfileEntry.AddDelIncr);
				        arLocTime[uSelectedFile] = dLocalTime;
				        arDoppler[uSelectedFile] = dSumDoppler;

                        if(m_bIsDebug){
                            string sDbgString = String.Format("{0,5}:   {1:e} s    {2:e} dB    {3:e} s    {4:e} s    {5:e}",
                                arAddDlyInit[uSelectedFile],
                                m_vFaderData[iFaderIdx].dDataValidTime_s,
                                m_vFaderData[iFaderIdx].dAbsPower_dB,
                                dLocalTime,
                                dFaderDataMaxDlyCopy,
                                m_vFaderData[iFaderIdx].dDopplerShift_Hz
                                );
                            arbwDbg[uSelectedFile].WriteLine(sDbgString);
                        }
				        arAddDlyInit[uSelectedFile]++;		// advance data set number			
			        } 
			        else
			        {
				        // Adding of first dummy profile after additional delay
				        ProfileEntry tDummyEntry = new ProfileEntry();
                        tDummyEntry.SignalLossRayleigh = 0;
                        double dDummyVal = 1.0e-6 * Math.Floor(((dLocalTime - arLocTime[uSelectedFile]) * 1.0e9 + 0.5e-6) / 1.0e-6);
                        tDummyEntry.Validity = (int)Math.Abs(dDummyVal / 1000000000.0 / 1.0e-6 + 0.5);
                        tDummyEntry.SignalLossPD = 0;

				        // The mean Doppler over the gap is the integrated Doppler difference
				        // divided by the elapsed time.
				        double dTauDotHz = (dSumDoppler - arDoppler[uSelectedFile]) / (dLocalTime - arLocTime[uSelectedFile]);
                        tDummyEntry.DopplerUpsampling = (uint)(long)((Math.Pow(2.0, 33.0)) * 128.0 * dTauDotHz / (4.0 * 25.0e6) + 0.5);

				        double dPhaseTempDouble = dTauDotHz / (4.0*25.0e6);
                        tDummyEntry.PhaseIncrement = (int)(dPhaseTempDouble * Math.Pow(2.0, 40.0));
				        tDummyEntry.AddDelIncr = 0;
				        arBinaryWriter[uSelectedFile].Write(tDummyEntry.SignalLossRayleigh);
                        arBinaryWriter[uSelectedFile].Write(tDummyEntry.Validity);
                        arBinaryWriter[uSelectedFile].Write(tDummyEntry.SignalLossPD);
                        arBinaryWriter[uSelectedFile].Write(tDummyEntry.DopplerUpsampling);
                        arBinaryWriter[uSelectedFile].Write(tDummyEntry.PhaseIncrement);
                        arBinaryWriter[uSelectedFile].Write(tDummyEntry.AddDelIncr);

                        if (m_bIsDebug)
                        {
                            string sDbgString = String.Format("{0,5}:   {1:e} s    {2:e} dB    {3:e} s    {4:e} s    {5:e}",
                                arAddDlyInit[uSelectedFile],
                                dLocalTime - arLocTime[uSelectedFile],
                                -99.0,
                                dLocalTime,
                                dFaderDataMaxDlyCopy,
                                m_vFaderData[iFaderIdx].dDopplerShift_Hz
                                );
                            arbwDbg[uSelectedFile].WriteLine(sDbgString);
                        }

				        arAddDlyInit[uSelectedFile]++;

				        // write the real profile setting
				        arBinaryWriter[uSelectedFile].Write(tProfileEntry.SignalLossRayleigh);
				        arBinaryWriter[uSelectedFile].Write(tProfileEntry.Validity);
				        arBinaryWriter[uSelectedFile].Write(tProfileEntry.SignalLossPD);
				        arBinaryWriter[uSelectedFile].Write(tProfileEntry.DopplerUpsampling);
				        arBinaryWriter[uSelectedFile].Write(tProfileEntry.PhaseIncrement);
				        arBinaryWriter[uSelectedFile].Write(tProfileEntry.AddDelIncr);

                        if (m_bIsDebug)
                        {
                            string sDbgString = String.Format("{0,5}:   {1:e} s    {2:e} dB    {3:e} s    {4:e} s    {5:e}",
                                arAddDlyInit[uSelectedFile],
                                m_vFaderData[iFaderIdx].dDataValidTime_s,
                                m_vFaderData[iFaderIdx].dAbsPower_dB,
                                dLocalTime,
                                dFaderDataMaxDlyCopy,
                                m_vFaderData[iFaderIdx].dDopplerShift_Hz
                                );
                            arbwDbg[uSelectedFile].WriteLine(sDbgString);
                        }

				        arAddDlyInit[uSelectedFile]++;
				        arLocTime[uSelectedFile] = dLocalTime;			
				        arDoppler[uSelectedFile] = dSumDoppler;
				        uCurFile = uSelectedFile;
			        }

			        // ------------------  End specific part of grouping --------------

			        if (iFaderIdx == m_vFaderData.Count - 1) 
			        {
				        // Add last dummy data at end
				        for (uint uGroupIdx = 0; uGroupIdx < uGroupDlyGroups ;++uGroupIdx)
				        {
					        if (uGroupIdx != uSelectedFile)
					        {
						        // Add last dummy profile to each file
						        ProfileEntry tLastEntry = new ProfileEntry();
                                tLastEntry.SignalLossRayleigh = 0;
                                double dLastVal = 1.0e-6 * Math.Floor(((dLocalTime - arLocTime[uGroupIdx]) * 1.0e9 + 0.5e-6) / 1.0e-6);
                                tLastEntry.Validity = (int)Math.Abs(dLastVal / 1000000000.0 / 1.0e-6 + 0.5);
                                tLastEntry.SignalLossPD = 0;

						        double dTauDotHz = (dSumDoppler - arDoppler[uGroupIdx]) / (dLocalTime - arLocTime[uGroupIdx]);
                                tLastEntry.DopplerUpsampling = (uint)(long)((Math.Pow(2.0, 33.0)) * 128.0 * dTauDotHz / (4.0 * 25.0e6) + 0.5);

						        double dPhaseTempDouble = dTauDotHz / (4.0*25.0e6);
                                tLastEntry.PhaseIncrement = (int)(dPhaseTempDouble * Math.Pow(2.0, 40.0));
						        tLastEntry.AddDelIncr = 0;
						        arBinaryWriter[uGroupIdx].Write(tLastEntry.SignalLossRayleigh);
                                arBinaryWriter[uGroupIdx].Write(tLastEntry.Validity);
                                arBinaryWriter[uGroupIdx].Write(tLastEntry.SignalLossPD);
                                arBinaryWriter[uGroupIdx].Write(tLastEntry.DopplerUpsampling);
                                arBinaryWriter[uGroupIdx].Write(tLastEntry.PhaseIncrement);
                                arBinaryWriter[uGroupIdx].Write(tLastEntry.AddDelIncr);
                                if (m_bIsDebug)
                                {
                                    string sDbgString = String.Format("{0,5}:   {1:e} s    {2:e} dB    {3:e} s    {4:e} s    {5:e}",
                                        arAddDlyInit[uGroupIdx],
                                        dLocalTime - arLocTime[uGroupIdx],
                                        -99.0,
                                        dLocalTime,
                                        dFaderDataMaxDlyCopy,
                                        m_vFaderData[iFaderIdx].dDopplerShift_Hz
                                        );
                                    arbwDbg[uGroupIdx].WriteLine(sDbgString);
                                }
                                arAddDlyInit[uGroupIdx]++;
					        }
				        }


				        // The final entry is given a short validity value of 1000 and carries the
				        // additional-delay reset.
				        tProfileEntry.Validity = 1000;		// fake 1 ns profile
				        tProfileEntry.AddDelIncr = unchecked((int)ADD_DELAY_RESET_VALUE);	// Set additional delay reset on final profile
				        // If the final group is the one holding the initial delay, the 0.5 ns
				        // shift is added to the reset value so that the initial delay is restored.
				        if (uSelectedFile == uAddDlyInitHi)
				        {
					        // Double Big Additional delay reset required if initial delay is in next coarse
					        tProfileEntry.AddDelIncr += (int)(0xffffff & uAddDlyShiftLo);
				        }
				        arBinaryWriter[uSelectedFile].Write(tProfileEntry.SignalLossRayleigh);
				        arBinaryWriter[uSelectedFile].Write(tProfileEntry.Validity);
				        arBinaryWriter[uSelectedFile].Write(tProfileEntry.SignalLossPD);
				        arBinaryWriter[uSelectedFile].Write(tProfileEntry.DopplerUpsampling);
				        arBinaryWriter[uSelectedFile].Write(tProfileEntry.PhaseIncrement);
				        arBinaryWriter[uSelectedFile].Write(tProfileEntry.AddDelIncr);
				        arAddDlyInit[uSelectedFile]++;
			        }
                    m_ProgBar.PerformStep();
		        } // for (int iFaderIdx = 0; iFaderIdx < m_vFaderData.Count; ++iFaderIdx)
			
        		//Initialize combined fad_udyn file space
		        //magic number must be written last in order to get a finished file after write analysis
		        for (uint uGroupIdx = 0; uGroupIdx < uGroupDlyGroups;++uGroupIdx)
		        {
			        arBinaryWriter[uGroupIdx].Seek(0, SeekOrigin.Begin);
			        DynamicProfileHeader tDynProfileHeader = new DynamicProfileHeader();
			        tDynProfileHeader.Version = 0;
			        tDynProfileHeader.MagicNoLow = 0;
			        tDynProfileHeader.MagicNoHigh = 0;
			        tDynProfileHeader.GridAddDel = eGridVal;
			        uint uAddDlyL = 0;

			        // The set count covers real, dummy and final entries alike.
			        tDynProfileHeader.NoProfileSets = arAddDlyInit[uGroupIdx];
			        // Only the group containing the initial delay gets a non-zero initial fine
			        // delay.
			        if (uGroupIdx == uAddDlyInitHi)
			        {
				        uAddDlyL = uAddDlyShiftHi;
			        }
			        tDynProfileHeader.AddDelInit = uAddDlyL;

                    arBinaryWriter[uGroupIdx].Write(tDynProfileHeader.Version);
                    arBinaryWriter[uGroupIdx].Write(tDynProfileHeader.MagicNoLow);
                    arBinaryWriter[uGroupIdx].Write(tDynProfileHeader.MagicNoHigh);
                    arBinaryWriter[uGroupIdx].Write((int)tDynProfileHeader.GridAddDel);
                    arBinaryWriter[uGroupIdx].Write(tDynProfileHeader.AddDelInit);
                    arBinaryWriter[uGroupIdx].Write(tDynProfileHeader.NoProfileSets);
		        }
	        }
        	
	        for (uint uGroupIdx = 0; uGroupIdx < uGroupDlyGroups;++uGroupIdx)
	        {
                arBinaryWriter[uGroupIdx].Close();
                if (m_bIsDebug)
                {
                    arbwDbg[uGroupIdx].Close();
                }
	        }
	
	        return iRetVal;
        }

        private int WritePowerReferenceFile(string sProfileOutputFile)
        {
	        // The reference file name is derived from the profile name by swapping the extension.
	        string sRefFile = sProfileOutputFile.Replace(".fad_udyn",".ref");

            FileStream fsRefFile = new FileStream(sRefFile, FileMode.Create);
            BinaryWriter bwRef = new BinaryWriter(fsRefFile);

	        RefFile refData = new RefFile();
            refData.fileHeader.Version = 0;
            refData.fileHeader.MagicNoHigh = 0;
            refData.fileHeader.MagicNoLow = 0;
            // The reference power is the strongest attenuation; the RMS power is the time-weighted
            // mean.
            refData.fileHeader.RefChanPow = (float)m_dFaderDataMaxPower_dB;
            refData.fileHeader.RmsChanPower = (float)m_dFaderDataMeanPower_dB;

	        // Create dummy for reference files - value is not used in SigGen, because the reference converter subtracts the data and
	        // SigGen always overwrites data with RF reference value
	        refData.rfval[0] = new RplffEntry();
            // This path-loss value is the negated maximum power, so subtracting it puts the
            // strongest entry at 0 dB.
            refData.rfval[0].refpathloss = (float)((-1.0) * m_dFaderDataMaxPower_dB);
            refData.rfval[0].refricefactor = 0.0f;

	        float fZero = 0;		// by default all unused receiver channels will be set to 0x00000000 by setting control
                            // word bit 07

            bwRef.Write(refData.fileHeader.Version);
            bwRef.Write(refData.fileHeader.MagicNoHigh);
            bwRef.Write(refData.fileHeader.MagicNoLow);
            bwRef.Write(refData.fileHeader.RefChanPow);
            bwRef.Write(refData.fileHeader.RmsChanPower);
            bwRef.Write(refData.rfval[0].refpathloss);
            bwRef.Write(refData.rfval[0].refricefactor);
            //new sig gen carrier config includes 50 MHz delay cores,
            // but no carriers
            for (uint i = 0; i < 38; ++i)
            {
                bwRef.Write(fZero);
            }

        	bwRef.Close();

	        return 0;
        }

        /// <summary>
        /// Returns 1, -1 or 0. A zero delay change gives a zero delay increment and a zero tau
        /// sign.
        /// </summary>
        private int sign(double v)
        {
            if (v > 0)
            {
                return 1;
            }
            else if (v < 0)
            {
                return -1;
            }
            return 0;
        }

    }
}
