/*
 * Scores the device by adding a CPU figure to a GPU figure derived from the renderer name. The CPU
 * figure comes from maximum frequency, a clamped core count and a per-core discount. The GPU
 * figure comes from matching the lowercased graphics device name to a vendor table and reading
 * fill and triangle rates by model number, falling back to the nearest lower listed model. getRank
 * caches the score, and estimateRankWithFpsInTestScence can overwrite that cache.
 */
using System;
using protocol;

public class Performance
{
	public int  romRank;
	public int  graphicsMemoryRank;
	public int cpuRank;
	public int randerRank;

	/// <summary>
	/// Each row holds model number, fill rate and triangle rate. Rows are in descending model order
	/// because getClosedDrawPerformance takes the first row at or below the requested model.
	/// </summary>
	private int[,] powervrInfo = new int[11, 3]
	{
		{6430, 6400, 30},
		{6230, 6000, 30},
		{554, 2000, 100},
		{544, 1300, 55},
		{543, 1200, 55},
		{545, 500, 40},
		{540, 400, 30},
		{535, 200, 20},
		{531, 150, 15},
		{530, 120, 12},
		{520, 100, 10}
	};

	private int[,] nvidiaInfo = new int[3, 3]
	{
		{4, 6400, 0},
		{3, 1600, 0},
		{2, 1200, 0}
	};

	private int[,] adrenoInfo = new int[11, 3]
	{
		{420, 10000, 0},
		{330, 6000, 0},
		{320, 3200, 0},
		{305, 800, 80},
		{302, 600, 80},
		{230, 2500, 125},
		{225, 2400, 125},
		{220, 1600, 88},
		{205, 540, 57},
		{203, 600, 50},
		{200, 245, 42}
	};

	private int[,] maliInfo = new int[12, 3]
	{
		{760, 10000, 0},
		{720, 10000, 0},
		{678, 8000, 0},
		{658, 8000, 0},
		{628, 6000, 0},
		{624, 6000, 0},
		{622, 5000, 0},
		{604, 5000, 0},
		{450, 1100, 50},
		{400, 400, 30},
		{300, 300, 30},
		{200, 275, 16}
	};
	
	private int[,] gcInfo = new int[5, 3]
	{
		{4000, 2500, 200},
		{2000, 1250, 100},
		{1000, 650, 50},
		{800, 325, 35},
		{400, 150, 15}
	};

	private int _devicePerformanceRank = -1;	// -1没有初始值

	public string deviceModel = string.Empty;
	
	public Performance()
	{
	}
	
	
	public static Performance defaultPerformance = new Performance();


	public int getRank()
	{
		if (_devicePerformanceRank != -1)
		{
			return _devicePerformanceRank;
		}

		_devicePerformanceRank = estimateRank();
		return _devicePerformanceRank;
	}

	public int estimateRank()
	{
		int rank = 0;
		// Core count is clamped to 1..12, e.g. 4 cores give 4 * discountForMultiCore(4) = 4 * 0.7
		// = 2.8 times the frequency term.
		int processorCount = UnityEngine.SystemInfo.processorCount > 12 ? 12 : UnityEngine.SystemInfo.processorCount < 1 ? 1 : UnityEngine.SystemInfo.processorCount;
		cpuRank = (int)(HWInfo.getCpuMaxFre() / 1024 * processorCount * discountForMultiCore(processorCount));
		romRank = UnityEngine.SystemInfo.systemMemorySize;
		graphicsMemoryRank = UnityEngine.SystemInfo.graphicsMemorySize;
		string graphicsDeviceName = UnityEngine.SystemInfo.graphicsDeviceName;
		randerRank = estimateRankForRenderer(graphicsDeviceName);
		// A renderer score of 0, such as for an unrecognised GPU, is replaced by 1000.
		if (randerRank == 0)
			randerRank = 1000;

		deviceModel = UnityEngine.SystemInfo.deviceModel;

		// Only the CPU and GPU figures are summed; romRank and graphicsMemoryRank are recorded but
		// do not affect the rank.
		rank += cpuRank;
		rank += randerRank;

		return rank;
	}

	public string getRankInString()
	{
		string info = null;
		int cpuRank = (int)(HWInfo.getCpuMaxFre() / 1024 * UnityEngine.SystemInfo.processorCount * discountForMultiCore(UnityEngine.SystemInfo.processorCount));
		info = "SM:" + UnityEngine.Mathf.Min(500, HWInfo.GetTotalRomSize());

		info = info + " GM:" + UnityEngine.SystemInfo.graphicsMemorySize;
		string graphicsDeviceName = UnityEngine.SystemInfo.graphicsDeviceName;
		int randerRank = estimateRankForRenderer(graphicsDeviceName);
		if (randerRank == 0)
			randerRank = 1000;

		// CPU is capped at half the GPU score: with GPU 3000, CPU shows at most 1500.
		cpuRank = UnityEngine.Mathf.Min(cpuRank, randerRank / 2);
		info = info + " CPU:" + cpuRank;
		info = info + " GPU:" + randerRank;

		return info;
	}

	private int estimateRankForRenderer(string renderer)
	{
		string lowerGLRenderer = renderer.ToLower();
		// Checks run in this order, so a name matching several keywords takes the first branch;
		// the bare "gc" test comes after the vendor names.
		if (lowerGLRenderer.Contains("powervr") || lowerGLRenderer.Contains("power vr"))
		{
			return rankForPowerVRSeries(lowerGLRenderer);
		}
		else if (lowerGLRenderer.Contains("adreno"))
		{
			return rankForAdrenoSeries(lowerGLRenderer);
		}
		else if (lowerGLRenderer.Contains("geforce") || lowerGLRenderer.Contains("tegra"))
		{
			return rankForGeforceSeries(lowerGLRenderer);
		}
		else if (lowerGLRenderer.Contains("mali"))
		{
			return rankForMaliSeries(lowerGLRenderer);
		}
		else if (lowerGLRenderer.Contains("gc"))
		{
			return rankForVivanteGCSeries(lowerGLRenderer);
		}
		else if (UnityEngine.SystemInfo.graphicsPixelFillrate != -1)
		{
			// With no known vendor, Unity's reported pixel fill rate is ranked as one core with no
			// triangle term; -1 is treated as no value.
			return rankWith(1, UnityEngine.SystemInfo.graphicsPixelFillrate, 0);
		}
		else
		{
			UnityEngine.Debug.LogError("Unknown GPU:" + renderer);
			return 0;
		}
	}

	static float discountForMultiCore(int coreNum)
	{
		// Computes (n + 3) / (n + 1) / 2: 1.0 for one core, about 0.83 for two, 0.7 for four,
		// falling towards 0.5 as cores grow.
		return ((float)coreNum + 3) / (coreNum + 1) / 2;
	}

	static int rankWith(int gpuCoreNum, int pixelFillrate, int triangleRate)
	{
		// Example: Mali row 450 (1100, 50) with 4 cores gives (1100 + 50) * 4 * 0.7 = 3220.
		return (int)((pixelFillrate + triangleRate) * gpuCoreNum * discountForMultiCore(gpuCoreNum));
	}

	private int rankForPowerVRSeries(string renderer)
	{
		// IndexOf("vr") matches both "powervr" and "power vr". If more than two characters follow
		// the model number, two are skipped and a core count is read, with 0 counted as 1.
		int index = renderer.IndexOf("vr") + "vr".Length;
		int version = Util.transferString2IntFrom(renderer, ref index);
		int gpuCore = 1;
		if (index + "mp".Length < renderer.Length)
		{
			index += 2;
			int result = Util.transferString2IntFrom(renderer, ref index);
			gpuCore = result == 0 ? 1 : result;
		}
		int fillrate = 0;
		int triangelrate = 0;
		if (!getDrawPerformanceForPowerVRVersion(version, ref fillrate, ref triangelrate))
		{
			getClosedDrawPerformance(version, powervrInfo, ref fillrate, ref triangelrate);
		}
		return rankWith(gpuCore, fillrate, triangelrate);
	}

	private int rankForMaliSeries(string renderer)
	{
		int index = renderer.IndexOf("mali") + "mali".Length;
		int version = Util.transferString2IntFrom(renderer, ref index);
		int gpuCore = 1;
		// Same core-count parsing as PowerVR: two characters after the model are skipped and 0
		// cores counts as 1.
		if (index + "mp".Length < renderer.Length)
		{
			index += 2;
			int result = Util.transferString2IntFrom(renderer, ref index);
			gpuCore = result == 0 ? 1 : result;
		}
		int fillrate = 0;
		int triangelrate = 0;
		if (!getDrawPerformance(version, maliInfo, ref fillrate, ref triangelrate))
		{
			getClosedDrawPerformance(version, maliInfo, ref fillrate, ref triangelrate);
		}
		return rankWith(gpuCore, fillrate, triangelrate);
	}

	private int rankForGeforceSeries(string renderer)
	{
		int gpuCore = 1;
		int fillrate = 0;
		int triangelrate = 0;
		int version = 0;
		if (renderer.Contains("tegra"))
		{
			int index = renderer.IndexOf("tegra") + "tegra".Length;
			version = Util.transferString2IntFrom(renderer, ref index);
			if (!getDrawPerformance(version, nvidiaInfo, ref fillrate, ref triangelrate))
			{
				getClosedDrawPerformance(version, nvidiaInfo, ref fillrate, ref triangelrate);
			}
		}
		else
		{
			int index = renderer.IndexOf("geforce") + "geforce".Length;
			version = Util.transferString2IntFrom(renderer, ref index);
			// GeForce models 13 to 15 match neither branch, leaving both rates 0 and a rank of 0,
			// which estimateRank turns into 1000.
			if (version >= 16)
			{
				fillrate = 1600;
				triangelrate = 120;
			}
			else if (version <= 12)
			{
				fillrate = 1200;
				triangelrate = 71;
			}
		}
		return rankWith(gpuCore, fillrate, triangelrate);
	}

	private int rankForAdrenoSeries(string renderer)
	{
		int index = renderer.IndexOf("adreno") + "adreno".Length;
		int version = Util.transferString2IntFrom(renderer, ref index);
		int gpuCore = 1;
		int fillrate = 0;
		int triangelrate = 0;
		if (!getDrawPerformance(version, adrenoInfo, ref fillrate, ref triangelrate))
		{
			getClosedDrawPerformance(version, adrenoInfo, ref fillrate, ref triangelrate);
		}
		// Integer scaling after rankWith: Adreno 330 gives 6000 * 3 / 5 = 3600.
		return rankWith(gpuCore, fillrate, triangelrate) * 3 / 5;	// 手机显卡不能认为提供这个理论峰值
	}

	private int rankForVivanteGCSeries(string renderer)
	{
		int index = renderer.IndexOf("gc") + "gc".Length;	//不考虑gc后面的部分
		int version = Util.transferString2IntFrom(renderer, ref index);
		int gpuCore = 1;
		int fillrate = 0;
		int triangelrate = 0;
		if (!getDrawPerformance(version, gcInfo, ref fillrate, ref triangelrate))
		{
			getClosedDrawPerformance(version, gcInfo, ref fillrate, ref triangelrate);
		}

		// 依据数据调整具体分数
		if (version == 800)
		{
			if (renderer.EndsWith("g+"))
			{
				fillrate += 250;
				triangelrate += 25;
			}
			else if (renderer.EndsWith("lp"))
			{
				fillrate -= 10;
				triangelrate -= 30;
			}
		}
		else if (version == 1000)
		{
			if (renderer.EndsWith("t"))
			{
				fillrate = 2800;
				triangelrate = 200;
			}
		}
		return rankWith(gpuCore, fillrate, triangelrate);
	}

	bool getDrawPerformanceForPowerVRVersion(int version, ref int fillrate, ref int triangelrate)
	{
		return getDrawPerformance(version, powervrInfo, ref fillrate, ref triangelrate);
	}

	private bool getDrawPerformance(int version, int[,] info, ref int fillrate, ref int triangelrate)
	{
		bool found = false;
		for (int loopi = 0; loopi < info.GetLength(0); loopi++)
		{
			if (info[loopi, 0] == version)
			{
				fillrate = info[loopi, 1];
				triangelrate = info[loopi, 2];
				found = true;
				break;
			}
		}
		return found;
	}

	private void getClosedDrawPerformance(int version, int[,] info, ref int fillrate, ref int triangelrate)
	{
		// Takes the first row whose model is at or below version, else the last row: Mali 500
		// falls to the 450 row, Mali 100 to the 200 row.
		int length = info.GetLength(0) - 1;
		for (int loopi = 0; loopi <= length; loopi++)
		{
			if (version >= info[loopi, 0] || loopi == length)
			{
				fillrate = info[loopi, 1];
				triangelrate = info[loopi, 2];
				break;
			}
		}
	}

	public int estimateRankWithFpsInTestScence(float fps)
	{
		// Overwrites the cached rank: 60 fps gives 1000 and 30 fps gives 500, which getRank then
		// returns.
		_devicePerformanceRank = (int)(fps / 60 * 1000);
		return _devicePerformanceRank;
	}
}
